/*
 * Drives flying-item animations inside a FairyGUI component. Callers create a pooled ObjectNode
 * icon, then an ObjectLocusNode that moves it along a Spine bone track, and can also spawn
 * IncomeCountNode and EffectPoolNode children. Each created node is parented under one of four
 * layer children and kept in a tracking list. A per-frame timer callback registered in Awake scans
 * the lists; finished locus nodes and their icons are detached and returned to the shared
 * GObjectPool, while finished count and effect nodes are stopped and dropped from tracking.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

namespace CommonUI
{
    public class LocusAnimationNode : GComponent, IObjectPool
    {
        /// <summary>
        /// Active locus flights; an entry leaves this list only after Stop has cleared its obj once
        /// the flight finished.
        /// </summary>
        private List<ObjectLocusNode> _objectLocusNodes;
        private List<IncomeCountNode> _incomeCountNodes;
        private List<EffectPoolNode> _effectPoolNodes;
        /// <summary>
        /// Counter for the sequential track choice in CreateObjectLocusNode; it is incremented
        /// before use, and its value modulo 10 picks the animation name.
        /// </summary>
        public int LocusIndex = 0;


        /// <summary>
        /// Shared pool for every node type created here, keyed by resource URL and created in Awake
        /// under this component's container transform.
        /// </summary>
        private GObjectPool _pool;

        #region GCOM属性
        public Controller status;
        public GComponent locusAnimationNode;
        public GComponent resourceAnimationNode;
        public GComponent oreAnimationNode;
        public GComponent oreEffectNode;
        public const string URL = "ui://qplaitbvnge3tah9";
        #endregion
        public LocusAnimationNode() : base()
        {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            #region 变量空间
            #endregion
            #region 变量初始化
            // Runs after base.ConstructFromResource, so the layer children bound in
            // ConstructFromXML exist before any node is created.
            Awake();
            #endregion
        }
        public override void Dispose()
        {
            // OnDestroy runs first so the per-frame callback is removed before the base component
            // tears down the children that callback touches.
            OnDestroy();
            base.Dispose();
        }
        void Awake()
        {
            _pool = new GObjectPool(base.container.cachedTransform);
            _objectLocusNodes = new List<ObjectLocusNode>();
            _incomeCountNodes = new List<IncomeCountNode>();
            _effectPoolNodes = new List<EffectPoolNode>();
            // LocusUpdate then runs every frame until OnDestroy removes it.
            Timers.inst.AddUpdate(LocusUpdate);
        }
        void OnDestroy()
        {
            Timers.inst.Remove(LocusUpdate);
            _objectLocusNodes.Clear();
            _incomeCountNodes.Clear();
            _effectPoolNodes.Clear();
            _pool.Clear();
        }
        public ObjectNode CreateObjectNode(Vector2 startPos, ObjectConfig objectData, bool pivotAsAnchor, float scale = 1f)
        {
            ObjectNode obj = GetFromPool(ObjectNode.URL) as ObjectNode;
            obj.objectData = objectData;
            obj.node.url = objectData.FullUrl;
            obj.node.visible = true;
            resourceAnimationNode.AddChild(obj);
            // With pivotAsAnchor the center becomes the anchor, so startPos places the icon's
            // center; otherwise startPos is its top-left corner.
            if (pivotAsAnchor)
            {
                obj.SetPivot(0.5f, 0.5f, true);
            }
            else
            {
                obj.SetPivot(0, 0, false);
            }
            obj.xy = startPos;
            // Uniform scale, so scale 2 gives (2, 2).
            obj.scale = Vector2.one * scale;
            return obj;
        }
        public ObjectLocusNode CreateObjectLocusNode(ObjectNode objectNode, Vector2 startPos, Vector2 endPos, bool random, string locusName = null)
        {
            ObjectLocusNode node = GetFromPool(ObjectLocusNode.URL) as ObjectLocusNode;
            locusAnimationNode.AddChild(node);
            // The icon is only linked here; it stays parented under resourceAnimationNode, and the
            // locus node moves it each frame.
            node.obj = objectNode;
            string locusStr;
            if (random)
            {
                // The random choice is IntConvert.toCCRandomIndex(9) plus one.
                locusStr = string.Format("locus{0}", IntConvert.toCCRandomIndex(9) + 1);
            }
            else
            {
                // The sequential choice cycles through ten names: with LocusIndex at 8, successive
                // calls yield locus9, then locus0, then locus1.
                LocusIndex++;
                locusStr = string.Format("locus{0}", LocusIndex % 10);
            }

            // locusStr names the animation to play, while locusName picks the skeleton, which
            // Reload defaults when null.
            node.Reload(startPos, endPos, locusStr, locusName);

            _objectLocusNodes.Add(node);
            return node;
        }

        public IncomeCountNode CreateIncomeCountNode(ObjectKeyCount product, int index, Vector2 startPos, bool isAdd = true, float scale = 1f, int braleroId = 0)
        {
            IncomeCountNode node = GetFromPool("ui://qplaitbvnge3tah7") as IncomeCountNode;
            oreAnimationNode.AddChild(node);
            node.objectPool = this;
            node.position = startPos;
            node.isAdd = isAdd;
            node.Reload(product, index, scale, braleroId);
            _incomeCountNodes.Add(node);
            return node;
        }

        public EffectPoolNode CreateEffectPoolNode(Vector2 startPos, Vector2 size, float scale = 1f, bool changePivot = true)
        {
            EffectPoolNode node = GetFromPool("ui://qplaitbvnge3tah8") as EffectPoolNode;
            oreEffectNode.AddChild(node);
            node.objectPool = this;
            // Only size.y is used: the effect sits half the height below startPos, so startPos
            // (100, 200) with size (50, 80) gives (100, 240).
            node.xy = startPos + new Vector2(0, size.y / 2);
            node.fileName = "eft_ui_206";
            // Centered pivot with the requested scale, or a top-left pivot at scale 1, where the
            // scale argument is ignored.
            if (changePivot)
            {
                node.SetPivot(0.5f, 0.5f);
                node.SetScale(scale, scale);
            }
            else
            {
                node.SetPivot(0, 0);
                node.SetScale(1, 1);
            }

            node.Reload("ui1");
            _effectPoolNodes.Add(node);
            return node;
        }

        private void LocusUpdate(object param = null)
        {
            // Unfinished flights are skipped and stay in the list for later frames.
            foreach (ObjectLocusNode node in _objectLocusNodes)
            {
                if (!node.isDone)
                {
                    continue;
                }
                ObjectNode obj = node.obj;
                // Items whose Type is "resource" and Key is "resourceGold" call
                // PumpGoldResourceBar before their icon is recycled.
                if (obj.objectData.Type == "resource" && obj.objectData.Key == "resourceGold")
                {
                    PumpGoldResourceBar();
                }
                // Both nodes are detached from their layers and returned to the pool; Stop then
                // clears node.obj, which marks the entry for the removal below.
                resourceAnimationNode.RemoveChild(obj);
                ReturnToPool(obj);
                locusAnimationNode.RemoveChild(node);
                ReturnToPool(node);
                node.Stop();
            }
            // Removal happens after the loop because a foreach cannot modify the list it iterates.
            _objectLocusNodes.RemoveAll(x => x.obj == null);
            foreach (IncomeCountNode incomeCountNode in _incomeCountNodes)
            {
                // Count and effect nodes are only stopped here and then dropped from tracking.
                if (incomeCountNode.isDone)
                {
                    incomeCountNode.Stop();
                }
            }
            _incomeCountNodes.RemoveAll(x => x.isDone);

            foreach (EffectPoolNode effectPoolNode in _effectPoolNodes)
            {
                if (effectPoolNode.isDone)
                {
                    effectPoolNode.Stop();
                }
            }
            _effectPoolNodes.RemoveAll(x => x.isDone);
        }

        public void PumpGoldResourceBar()
        {
        }
        public GObject GetFromPool(string url)
        {
            // Pooled objects are made visible again on reuse; a null result is passed through
            // unchanged.
            GObject obj = _pool.GetObject(url);
            if (obj != null)
            {
                obj.visible = true;
            }
            return obj;
        }

        public void ReturnToPool(GObject obj)
        {
            _pool.ReturnObject(obj);
        }

        public static LocusAnimationNode CreateInstance()
        {
            return (LocusAnimationNode)UIPackage.CreateObject("CommonUI", "LocusAnimationNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Layers are bound by child index, so the package order must stay locusAnimationNode,
            // resourceAnimationNode, oreAnimationNode, oreEffectNode.
            status = GetControllerAt(0);
            locusAnimationNode = (GComponent)GetChildAt(0);
            resourceAnimationNode = (GComponent)GetChildAt(1);
            oreAnimationNode = (GComponent)GetChildAt(2);
            oreEffectNode = (GComponent)GetChildAt(3);
        }
    }
}
