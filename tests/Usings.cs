global using Xunit;
global using Object = UnityEngine.Object;
