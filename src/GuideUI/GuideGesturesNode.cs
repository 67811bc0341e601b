/*
 * Guide hint that plays a looping gesture animation pointed in a chosen direction. Each direction
 * method only records gesturesType and rotates the gesture node: Top 0°, Right 90°, Down 180°,
 * Left -90°, LeftOblique -45°. PlayAnimation then starts the loop. A hook named doEffectEvent in
 * the gesture animation restarts the inner effect animation each time playback reaches it, and
 * PlayStopAni stops every animation and resets the controllers. An optional layerNode carries a
 * second effect that MoveEffectEvent replays when the built-in effect is hidden.
 */
using System.Runtime.CompilerServices;
using FairyGUI.Utils;
using FairyGUI;
using UnityEngine;

namespace GuideUI
{
    public class GuideGesturesNode : GComponent
    {
        bool _hadGestures = false;
        public GesturesType gesturesType;
        public GuideNodeLayer layerNode;
        /// <summary>
        /// The setter also shows or hides gesturesNode, so it works only after ConstructFromXML has
        /// bound that field.
        /// </summary>
        public bool HadGestures 
        {
            get 
            {
                return _hadGestures;
            }
            set 
            {
                _hadGestures = value;
                gesturesNode.visible = _hadGestures;
            }
        }

        bool _hadEffect = false;
        public bool HadEffect 
        {
            get 
            {
                return _hadEffect;
            }
            set 
            {
                _hadEffect = value;
                gesturesNode.effectNode.visible = _hadEffect;
            }
        }
        
        public GesturesMainNode gesturesNode;
        
        public const string URL = "ui://8zd6mgzzqu4x0";
        
        public static GuideGesturesNode CreateInstance()
        {
            return (GuideGesturesNode)UIPackage.CreateObject("GuideUI", "GuideGesturesNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Only child index 1 is bound; it must be a GesturesMainNode.
            gesturesNode = (GesturesMainNode)GetChildAt(1);
        }
        
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            
            this.Awake();
        }
        
        public override void Dispose() 
        {
            this.OnDestroy();
            base.Dispose();
        }
        
        private void Awake() 
        {
            //Ani上的方法Hook，监听ani的变化状态
            gesturesNode.ani.SetHook("doEffectEvent", DoEffectEvent);
        }
        
        private void OnDestroy() 
        {
            
        }
        
        public void PlayStopAni() 
        {
            gesturesNode.ani.Stop();
            gesturesNode.aniStatus.selectedIndex = 0;
            
            gesturesNode.effectNode.ani.Stop();
            gesturesNode.effectNode.aniStatus.selectedIndex = 1;
            
            // layerNode is optional; the layer's effect is reset only when it is set.
            if (layerNode != null) 
            {
                layerNode.gestureEffectNode.ani.Stop();
                layerNode.gestureEffectNode.aniStatus.selectedIndex = 1;
            }
        }
        
        public void PlayAnimation() 
        {
            gesturesNode.ani.Stop();
            gesturesNode.aniStatus.selectedIndex = 0;
            // Times 999999, delay 0, no completion callback; stop and reset come first so the loop
            // restarts from the beginning.
            gesturesNode.ani.Play(999999, 0, null);//Обеспечивает бесконечную циклий анимации
        }
        
        private void DoEffectEvent() 
        {
            // Stops before playing so each hook call restarts the effect from its start.
            gesturesNode.effectNode.ani.Stop();
            gesturesNode.effectNode.aniStatus.selectedIndex = 1;
            gesturesNode.effectNode.ani.Play();
        }
        
        public void MoveEffectEvent() 
        {
            // Plays the layer's effect only when a layer exists and the built-in effect is hidden,
            // so at most one of them runs.
            if (layerNode != null && !HadEffect) 
            {
                layerNode.gestureEffectNode.ani.Stop();
                layerNode.gestureEffectNode.aniStatus.selectedIndex = 1;
                layerNode.gestureEffectNode.ani.Play();
            }
        }
        
        public void PlayLeftAnimation() 
        {
            this.gesturesType = GesturesType.Left;
            gesturesNode.rotation = -90f;
        }
        
        public void PlayLeftObliqueAnimation() 
        {
            this.gesturesType = GesturesType.LeftOblique;
            gesturesNode.rotation = -45f;
        }
        
        public void PlayRightAnimation() 
        {
            this.gesturesType = GesturesType.Right;
            gesturesNode.rotation = 90f;
        }
        
        public void PlayTopAnimation() 
        {
            this.gesturesType = GesturesType.Top;
            gesturesNode.rotation = 0f;
        }
        
        public void PlayDownAnimation() 
        {
            this.gesturesType = GesturesType.Down;
            gesturesNode.rotation = 180f;
        }
    }
}
