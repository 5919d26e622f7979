// Stand-in for Unity's Android bridge and the game's Java side (ads, store, more games). Each
// call writes a line. It answers as the Java side would, by a message to the SDKManager object half
// a second later: the banner loads, a reward video is watched to the end, and the store answers
// unpaid (M2U_BuyOver only). Nothing here can report a payment. Not Unity's code.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(("android: " + methodName + " " + string.Join(" ", args)).TrimEnd());
            if (methodName == "loadBanner") Engine.Answer("SDKManager", "M2U_BannerLoadcompleted", "");
            else if (methodName == "showAdReward") Engine.Answer("SDKManager", "M2U_ShowAdRewardComplete", args[0]);
            else if (methodName == "buyProduct") Engine.Answer("SDKManager", "M2U_BuyOver", "");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        // "currentActivity": the activity stand-in.
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
