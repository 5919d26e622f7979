/*
 * A MonoBehaviour base class that adds a create/destroy lifecycle to its GameObject and many
 * helpers that read or write transform, rendering and physics values. Create and Destroy toggle
 * state.create and the GameObject's active flag. Through Unity's OnEnable and OnDisable messages,
 * that toggle also runs OnStart and StopTweens. A Node that sits in a pool also reports its index
 * back to the pool when destroyed. Most helpers look up components on the same GameObject each
 * time they are called and act on whichever ones are present. UI objects with a RectTransform use
 * anchoredPosition, and other objects use localPosition.
 */
using UnityEngine;

namespace PRILARIX
{
    public class Node : JWTweener
    {        
        /// <summary>
        /// Lifecycle flags kept per node; both start false, since the struct's fields take default
        /// values.
        /// </summary>
        public struct State
        {
            /// <summary>
            /// True between a successful Create and the next Destroy; Create and Destroy check it
            /// so that repeated calls do nothing.
            /// </summary>
            public bool create;
            /// <summary>
            /// When true, Destroy hands this node's index back to pool; pool and index are read
            /// only in that case.
            /// </summary>
            public bool pool;
        }

        [HideInInspector]
        public State state;
        [HideInInspector]
        public Pool pool;
        /// <summary>
        /// Key this node has inside pool, passed to pool.Destroy.
        /// </summary>
        [HideInInspector]
        public int index;
        /// <summary>
        /// Lets Start create the node even when no Create call came before it; otherwise Start
        /// deactivates it.
        /// </summary>
        [Header("settings")]
        public bool autoCreate;

        //Unity events
        protected virtual void Awake() {
        }

        /// <summary>
        /// Runs on every activation, including the SetActive(true) inside Create, so OnStart runs
        /// before OnCreate there.
        /// </summary>
        protected virtual void OnEnable() {
            OnStart();
        }

        /// <summary>
        /// Deactivation from Destroy lands here, so tweens stop even when Destroy skips OnDestroy.
        /// </summary>
        protected virtual void OnDisable() {
            StopTweens ();
        }

        protected virtual void Start() {
            // A node that is neither created yet nor auto-created is switched off on its first
            // frame; a node already created through Create is left as is, because Create returns
            // early.
            if (!state.create && !this.autoCreate) {
                // Passing false forces the body of Destroy to run although state.create is false,
                // and it skips OnDestroy.
                Destroy(false);
            }
            else {
                Create(true);
            }
        }

        protected virtual void Update() {
        }

        protected virtual void FixedUpdate() {
        }

        //Unity methods - Node
        protected virtual void OnStart() {
        }

        /// <summary>
        /// Does nothing if already created, so OnCreate fires once per create/destroy cycle;
        /// returns this so calls can be chained.
        /// </summary>
        public Node Create(bool action = true) {
            if (!state.create) {
                // The flag is set before SetActive, so a Create call made from OnStart during
                // activation sees true and returns early.
                state.create = true;
                // If the object was inactive, Unity calls OnEnable synchronously here.
                gameObject.SetActive(true);

                if (action) {
                    OnCreate();
                }
            }

            return this;
        }

        public void Destroy(bool action = true) {
            // Runs for a live node, or always when action is false; Destroy(true) on a node that
            // is not created does nothing.
            if (state.create || !action) {
                state.create = false;
                gameObject.SetActive(false);

                // The pool is told after deactivation, so it receives the node already inactive.
                if (state.pool) {
                    pool.Destroy(index);
                }

                if (action) {
                    OnDestroy();
                }
            }
        }

        protected virtual void OnCreate() {

        }

        /// <summary>
        /// Unity also calls a method with this name when the GameObject or component is really
        /// destroyed, so this override runs then too.
        /// </summary>
        protected virtual void OnDestroy() {
            StopTweens();
        }

        /// <summary>
        /// Sets the sprite on a SpriteRenderer and on a UI Image if either or both are present.
        /// </summary>
        public virtual void ChangeSprite(Sprite sp) {
            if (null != this.GetComponent<SpriteRenderer> ())
                this.GetComponent<SpriteRenderer> ().sprite = sp;

            if (null != this.GetComponent<UnityEngine.UI.Image> ()) {
                this.GetComponent<UnityEngine.UI.Image> ().sprite = sp;
                // Resizes the RectTransform to the sprite's pixel size, so the image's earlier
                // size is lost.
                this.GetComponent<UnityEngine.UI.Image> ().SetNativeSize ();
            }
        }

        //设置拖尾
        public virtual void EnableTrail(bool clear = true) {
            // Does nothing without a TrailRenderer; Clear drops the points already recorded, so
            // the trail does not stretch from an old position.
            if (GetComponent<TrailRenderer> ()) {
                GetComponent<TrailRenderer>().enabled = true;

                if (clear) {
                    GetComponent<TrailRenderer>().Clear();
                }
            }
        }

        public virtual void DisableTrail() {
            if (GetComponent<TrailRenderer> ()) {
                GetComponent<TrailRenderer>().enabled = false;
            }
        }

        /// <summary>
        /// Needs a Rigidbody2D on the object; there is no presence check here.
        /// </summary>
        public virtual RigidbodyType2D GetBodyType() {
            return GetComponent<Rigidbody2D>().bodyType;
        }

        public virtual Color GetColor() {
            return GetComponent<SpriteRenderer>().color;
        }

        public virtual float GetGravityScale() {
            return GetComponent<Rigidbody2D> ().gravityScale;
        }

        /// <summary>
        /// Sprite bounds are in sprite units and ignore transform scale; a UI object uses its rect
        /// width, and an object with neither component gives 0.
        /// </summary>
        public virtual float GetWidth() {
            if (GetComponent<SpriteRenderer> () != null) {
                return GetComponent<SpriteRenderer> ().sprite.bounds.size.x;
            } else if (GetComponent<RectTransform> () != null) {
                return GetComponent<RectTransform> ().rect.width;
            }
            return 0;
        }

        public virtual float GetHeight() {
            if (GetComponent<SpriteRenderer> () != null) {
                return GetComponent<SpriteRenderer> ().sprite.bounds.size.y;
            } else if (GetComponent<RectTransform> () != null) {
                return GetComponent<RectTransform> ().rect.height;
            }
            return 0;
        }

        /// <summary>
        /// Converting localPosition to Vector2 drops z; for UI this gives the anchored position,
        /// not the local one.
        /// </summary>
        public virtual Vector2 GetPosition() {
            if (GetComponent<RectTransform> () == null)
                return transform.localPosition;       
            else
                return GetComponent<RectTransform> ().anchoredPosition;         
        }

        public virtual float GetPositionX() {
            if (GetComponent<RectTransform> () == null)
                return transform.localPosition.x;         
            else
                return GetComponent<RectTransform> ().anchoredPosition.x;        
        }

        public virtual float GetPositionY() {
            if (GetComponent<RectTransform> () == null)
                return transform.localPosition.y;             
            else
                return GetComponent<RectTransform> ().anchoredPosition.y;           
        }

        public virtual float GetPositionZ() {
            return transform.localPosition.z;
        }

        /// <summary>
        /// Uniform scale is assumed; only the x component is reported.
        /// </summary>
        public virtual float GetScale() {
            return transform.localScale.x;
        }

        public virtual float GetScaleX() {
            return transform.localScale.x;
        }

        public virtual float GetScaleY() {
            return transform.localScale.y;
        }

        public virtual float GetScaleZ() {
            return transform.localScale.z;
        }

        /// <summary>
        /// A 3D Rigidbody is checked first; a 2D velocity becomes a Vector3 with z = 0, and zero is
        /// returned when neither body exists.
        /// </summary>
        public virtual Vector3 GetVelocity() {
            if (GetComponent<Rigidbody>()) {
                return GetComponent<Rigidbody>().velocity;
            }
            else if (GetComponent<Rigidbody2D>()) {
                return GetComponent<Rigidbody2D>().velocity;
            }
            return new Vector3(0,0,0);
        }

        public virtual float GetVelocityX() {
            return GetVelocity().x;
        }

        public virtual float GetVelocityY() {
            return GetVelocity().y;
        }

        public virtual float GetVelocityZ() {
            return GetVelocity().z;
        }

        public virtual void SetBodyType(RigidbodyType2D type) {
            if (GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().bodyType = type;
            }
        }

        /// <summary>
        /// Renderer.material gives this renderer its own material instance, so other renderers
        /// sharing the material keep their color.
        /// </summary>
        public virtual void SetColor(MeshRenderer component, Color color) {
            component.material.color = color;
        }

        public virtual void SetColor(float r, float g, float b, float a = 1f) {
            SetColor(new Color(r, g, b, a));
        }

        /// <summary>
        /// Every supported component present gets the same color; none of the checks excludes the
        /// others.
        /// </summary>
        public virtual void SetColor(Color color) {
            if (null != GetComponent<SpriteRenderer>()) {
                SetColor(GetComponent<SpriteRenderer>(), color);
            }

            if (null != GetComponent<UnityEngine.UI.Image>()) {
                SetColor(GetComponent<UnityEngine.UI.Image>(), color);
            }

            if (null != GetComponent<MeshRenderer>()) {
                SetColor(GetComponent<MeshRenderer>(), color);
            }

            if (null != GetComponent<UnityEngine.UI.Text>()) {
                SetColor(GetComponent<UnityEngine.UI.Text>(), color);
            }

            if (null != GetComponent<TextMesh>()) {
                SetColor(GetComponent<TextMesh>(), color);
            }
        }

        public virtual void SetColor(UnityEngine.UI.Image component, Color color) {
            component.color = color;
        }

        public virtual void SetColor(TextMesh component, Color color) {
            component.color = color;
        }

        public virtual void SetColor(SpriteRenderer component, Color color) {
            component.color = color;
        }

        public virtual void SetColor(UnityEngine.UI.Text component, Color color) {
            component.color = color;
        }

        /// <summary>
        /// Each branch keeps the current RGB and replaces only alpha, so for example (1, 0.5, 0, 1)
        /// with fade 0.3 becomes (1, 0.5, 0, 0.3).
        /// </summary>
        public virtual void SetFade(float fade) {
            if (null != GetComponent<CanvasGroup>()) {
                SetFade(GetComponent<CanvasGroup>(), fade);
            }

            if (null != GetComponent<SpriteRenderer>()) {
                SetFade(GetComponent<SpriteRenderer>(), fade);
            }

            if (null != GetComponent<UnityEngine.UI.Image>()) {
                SetFade(GetComponent<UnityEngine.UI.Image>(), fade);
            }

            if (null != GetComponent<TextMesh>()) {
                SetFade(GetComponent<TextMesh>(), fade);
            }

            if (null != GetComponent<UnityEngine.UI.Text>()) {
                SetFade(GetComponent<UnityEngine.UI.Text>(), fade);
            }

            if (null != GetComponent<MeshRenderer>()) {
                SetFade(GetComponent<MeshRenderer>(), fade);
            }
        }

        public virtual void SetFade(UnityEngine.UI.Text component, float fade) {
            component.color = new Color(component.color.r, component.color.g, component.color.b, fade);
        }

        /// <summary>
        /// A CanvasGroup's alpha also affects every UI child under it, on top of any alpha set on
        /// the child graphics.
        /// </summary>
        public virtual void SetFade(CanvasGroup component, float fade) {
            component.alpha = fade;
        }

        public virtual void SetFade(MeshRenderer component, float fade) {
            component.material.color = new Color(component.material.color.r, component.material.color.g, component.material.color.b, fade);
        }

        public virtual void SetFade(TextMesh component, float fade) {
            component.color = new Color(component.color.r, component.color.g, component.color.b, fade);
        }

        public virtual void SetFade(SpriteRenderer component, float fade) {
            component.color = new Color(component.color.r, component.color.g, component.color.b, fade);
        }

        public virtual void SetFade(UnityEngine.UI.Image component, float fade) {
            component.color = new Color(component.color.r, component.color.g, component.color.b, fade);
        }

        /// <summary>
        /// Expects a SpriteRenderer on the same object, as SetFlipY does.
        /// </summary>
        public virtual void SetFlipX(bool flip) {
            GetComponent<SpriteRenderer>().flipX = flip;
        }

        public virtual void SetFlipY(bool flip) {
            GetComponent<SpriteRenderer>().flipY = flip;
        }

        public virtual void SetGravityScale(float scale) {
            if (GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().gravityScale = scale;
            }
        }

        public virtual void SetParent(Node parent) {
            // worldPositionStays is false, so the local position, rotation and scale stay as they
            // are and are read relative to the new parent; null moves the node to the scene root.
            transform.SetParent(parent != null ? parent.transform : null, false);
        }

        public virtual void SetPosition(float x, float y, float z) {
            this.SetPosition (new Vector3 (x, y, z));
        }

        /// <summary>
        /// anchoredPosition is a Vector2, so for UI objects the z of position is discarded.
        /// </summary>
        public virtual void SetPosition(Vector3 position) {
            if (GetComponent<RectTransform> () == null)
                transform.localPosition = position;             
            else
                GetComponent<RectTransform> ().anchoredPosition = position;
        }

        public virtual void SetPosition(Vector2 position) {
            // Keeps the current local z, so only x and y change.
            this.SetPosition(new Vector3(position.x, position.y, this.GetPositionZ()));
        }

        public virtual void SetPosition(float x, float y) {
            SetPosition(new Vector2(x, y));
        }

        public virtual void SetPositionX(float x) {
            SetPosition(new Vector2(x, this.GetPositionY()));
        }

        public virtual void SetPositionY(float y) {
            SetPosition(new Vector2(this.GetPositionX(), y));
        }

        /// <summary>
        /// For a UI object, SetPositionZ(5) builds (x, y, 5), and then anchoredPosition takes only
        /// (x, y), so z does not change.
        /// </summary>
        public virtual void SetPositionZ(float z) {
            SetPosition(new Vector3(this.GetPositionX(), this.GetPositionY(), z));
        }

        public virtual void SetRotation(float x, float y, float z) {
            transform.localEulerAngles = new Vector3(x, y, z);
        }

        /// <summary>
        /// Meant for 2D: it also resets the x and y angles to 0.
        /// </summary>
        public virtual void SetRotation(float rotation) {
            transform.localEulerAngles = new Vector3(0, 0, rotation);
        }

        public virtual void SetRotationX(float rotation) {
            // Reads the other two angles back from localEulerAngles, which Unity reports in its
            // own normalized form and not as they were last set.
            transform.localEulerAngles = new Vector3(rotation, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }

        public virtual void SetRotationY(float rotation) {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, rotation, transform.localEulerAngles.z);
        }

        public virtual void SetRotationZ(float rotation) {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotation);
        }

        public virtual void SetScale(Vector3 scale) {
            transform.localScale = scale;
        }

        public virtual void SetScale(float x, float y, float z) {
            SetScale(new Vector3(x, y, z));
        }

        /// <summary>
        /// Applies the same factor to all three axes, which matches GetScale reading only x.
        /// </summary>
        public virtual void SetScale(float scale) {
            SetScale(new Vector3(scale, scale, scale));
        }

        /// <summary>
        /// Keeps the current y and z scale.
        /// </summary>
        public virtual void SetScaleX(float scale) {
            SetScale(new Vector3(scale, this.GetScaleY(), this.GetScaleZ()));
        }

        public virtual void SetScaleY(float scale) {
            SetScale(new Vector3(this.GetScaleX(), scale, this.GetScaleZ()));
        }

        public virtual void SetScaleZ(float scale) {
            SetScale(new Vector3(this.GetScaleX(), this.GetScaleY(), scale));
        }

        /// <summary>
        /// A Rigidbody2D that is not simulated takes no part in physics; nothing happens without
        /// the component.
        /// </summary>
        public virtual void SetSimulate(bool simulated) {
            if (GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().simulated = simulated;
            }
        }

        /// <summary>
        /// Both body types are set when present; the Rigidbody2D gets only x and y of the vector.
        /// </summary>
        public virtual void SetVelocity(Vector3 velocity) {
            if (GetComponent<Rigidbody>()) {
                GetComponent<Rigidbody>().velocity = velocity;
            }
            if (GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().velocity = velocity;
            }
        }

        public virtual void SetVelocity(float x, float y) {
            // z is set to 0, which matters only for a 3D Rigidbody.
            SetVelocity(new Vector3(x, y, 0));
        }

        public virtual void SetVelocity(float x, float y, float z) {
            SetVelocity(new Vector3(x, y, z));
        }

        public virtual void SetVelocityX(float x) {
            if (GetComponent<Rigidbody>()) {
                GetComponent<Rigidbody>().velocity = new Vector3(x, this.GetVelocity().y, this.GetVelocity().z);
            }

            if (GetComponent<Rigidbody2D>()) {
                // y comes from GetVelocity, so the current vertical speed is kept.
                GetComponent<Rigidbody2D>().velocity = new Vector2(x, this.GetVelocity().y);
            }
        }

        public virtual void SetVelocityY(float y) {
            if (GetComponent<Rigidbody>()) {
                GetComponent<Rigidbody>().velocity = new Vector3(this.GetVelocity().x, y, this.GetVelocity().z);
            }

            if (GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetVelocityX(), y);
            }
        }

        /// <summary>
        /// Only 3D bodies are touched, because Rigidbody2D velocity has no z.
        /// </summary>
        public virtual void SetVelocityZ(float z) {
            if (GetComponent<Rigidbody>()) {
                GetComponent<Rigidbody>().velocity = new Vector3(this.GetVelocity().x, this.GetVelocity().y, z);
            }
        }
    }
}
