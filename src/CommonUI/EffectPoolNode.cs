/*
 * A pooled Spine effect drawn on a FairyGUI graph. Set fileName and objectPool first. Reload plays
 * the named animation once and sets a delay from its result. OnUpdate adds frame time until the
 * delay passes and then sets isDone. The owner is expected to call Stop, which detaches the node
 * and returns it to objectPool.
 */
using FairyGUI;
using Spine.Unity;
using UnityEngine;

namespace CommonUI
{
    public class EffectPoolNode : GComponent
    {
        public IObjectPool objectPool;
        public string fileName;
        public bool isDone = false;
        private SkeletonAnimation _effectSa;
        private float _delay;
        private float _currentDelay;
        #region GCOM属性
        public GGraph graph;
        public const string URL = "ui://qplaitbvnge3tah8";
        #endregion
        public EffectPoolNode() : base()
        {
        }

        public void Reload(string animationName)
        {
            // A new Spine animation is built on the graph each time Reload runs.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(fileName, 1f, graph, false);
            _currentDelay = 0;
            isDone = false;
            _delay = _effectSa.setAnimation(animationName, false, 0, 0f);
            // Two frames' time is added: a value of 1 from setAnimation at 1/60 s per frame gives
            // a delay of about 1.033 s.
            _delay += Time.deltaTime * 2;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (isDone)
            {
                return;
            }
            _currentDelay += Time.deltaTime;
            if (_currentDelay >= _delay)
            {
                isDone = true;
            }
        }

        public void Stop()
        {
            // The elapsed time is reset so a reused node starts counting from zero.
            _currentDelay = 0;
            if (parent != null)
            {
                parent.RemoveChild(this);
            }
            objectPool.ReturnToPool(this);
        }

        public static EffectPoolNode CreateInstance()
        {
            return (EffectPoolNode)UIPackage.CreateObject("CommonUI", "EffectPoolNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            graph = (GGraph)GetChildAt(0);
        }
    }
}
