/*
 * Moves one ObjectNode icon along a Spine track. Reload rotates this component toward the end
 * point, scales it by the start-to-end distance, starts the track animation and sets how long the
 * flight lasts. Each frame OnUpdate copies a tracked bone's position onto the icon until the
 * elapsed time reaches that length. It then sets isDone, and the owner reclaims both nodes and
 * calls Stop.
 */
using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace CommonUI
{
    public class ObjectLocusNode : GComponent
    {
        /// <summary>
        /// Reference length for scaling: a start-to-end distance of 900 gives scale 0.5, and 3600
        /// gives 2.
        /// </summary>
        const float distance = 1800f;

        public ObjectNode obj;
        public bool isDone = false;
        private SkeletonAnimation _locusSa;
        private float _delay;
        private float _currentDelay;
        private Bone _locusBone;
        public float delay
        {
            get { return _delay; }
        }
        #region GCOM属性
        public GGraph graph;
        public const string URL = "ui://qplaitbvnge3taha";
        #endregion
        public ObjectLocusNode() : base()
        {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            #region 变量空间
            #endregion
            #region 变量初始化
            Awake();
            #endregion
        }
        void Awake()
        {
            _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("locus1", 1f, graph, false);
            _locusBone = _locusSa.Skeleton.FindBone("locus1");
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        void OnDestroy()
        {
            graph.SetNativeObject(null);
            graph = null;
        }
        public float Reload(Vector2 startPos, Vector2 endPos, string animationName, string locusName = null)
        {
            if (locusName == null)
            {
                locusName = "locus1";
            }
            _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(locusName, 1f, graph, false);
            // The bone is always looked up as locus1 whatever locusName is, so every skeleton used
            // here must contain a bone of that name for OnUpdate to read.
            _locusBone = _locusSa.Skeleton.FindBone("locus1");
            _currentDelay = 0;
            isDone = false;
            Vector2 vector = endPos - startPos;
            // Vector2.Angle is unsigned, 0 to 180, so the sign of vector.x picks the turn
            // direction: an end point 100 to the right gives angle 90 and rotation 90, while one
            // straight along +y gives angle 0 and rotation -180.
            float rotationVal = Vector2.Angle(vector, Vector2.up);
            if (vector.x > 0)
            {
                base.rotation = 180 - rotationVal;
            }
            else
            {
                base.rotation = -(180 - rotationVal);
            }
            // This local shadows the constant, hence the class-qualified name below.
            float distance = Vector2.Distance(startPos, endPos);
            this.SetScale(distance / ObjectLocusNode.distance, distance / ObjectLocusNode.distance);
            base.xy = startPos;
            // The flight length starts from setAnimation's return value and is padded by two
            // frames of deltaTime; the same value is returned to the caller.
            _delay = _locusSa.setAnimation(animationName, false, 0, 0f);
            _delay += Time.deltaTime * 2;
            return _delay;
        }
        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (isDone)
            {
                return;
            }
            // The position is written before the done check, so the icon also gets the bone
            // position on the final frame.
            Vector3 worldPosition = new Vector3(_locusBone.WorldX, _locusBone.WorldY);
            worldPosition = GameObjectConvert.convertToWorldSpace(_locusSa, worldPosition);
            // Bone coordinates go from skeleton to world space, then into the icon's node space.
            worldPosition = FairyGUI.FairyGUIConvert.convertToNodeSpace(obj, worldPosition);
            obj.xy = worldPosition;


            _currentDelay += Time.deltaTime;
            if (_currentDelay >= _delay)
            {
                isDone = true;
            }
        }

        public void Stop()
        {
            // Resets state for pool reuse; clearing obj is what lets LocusAnimationNode drop this
            // entry from its list.
            _currentDelay = 0;
            obj = null;
            isDone = false;
        }

        public static ObjectLocusNode CreateInstance()
        {
            return (ObjectLocusNode)UIPackage.CreateObject("CommonUI", "ObjectLocusNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            graph = (GGraph)GetChildAt(0);
        }
    }
}
