/*
 * One-button confirmation popup: the constructor stores the title, content, a localized button
 * label and an optional callback, and OnInit copies them onto the AlertSurePopupNode and binds the
 * button to SureEvent. Pressing the button closes the window first, then runs the callback once.
 */
using ButtonUI;
using FairyGUI;
using UnityEngine;

namespace CommonUI
{
    public class AlertSurePopupWindow : PopupWindow<AlertSurePopupNode>
    {
        private string _title;
        private string _content;
        private string _btnText;
        public AlertConfirmButton ConfirmButton;

        private bool _showCloseBtn;

        public AlertSurePopupWindow(string title, string content, string btnText = "sure", bool showCloseBtn = true, AlertWindowOkEvent okEvent = null)
        {
            PackageName = "CommonUI";
            ResourceName = "AlertSurePopupNode";
            _title = title;
            _content = content;
            // The label argument is a localization key, looked up once here; the default key is
            // "sure".
            _btnText = Common.LocalizedStringForKey(btnText);
            _showCloseBtn = showCloseBtn;
            _okEvent = okEvent;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void OnInit()
        {
            base.OnInit();
            ConfirmButton = _mainNode.confirmButton;
            ConfirmButton.title = _btnText;
            ConfirmButton.status.selectedPage = "sure";
            ConfirmButton.onClick.Add(SureEvent);

            // A null title or content keeps whatever text the node already holds.
            if(_title != null)
            {
                _mainNode.background.text = _title;
            }
            
            if(_content != null)
            {
                _mainNode.contentLabel.text = _content;
            }
        }

        public event AlertWindowOkEvent _okEvent;

        private void SureEvent()
        {
            CloseBtnEvent();
            if(_okEvent != null)
            {
                _okEvent();
                // Cleared after firing, so a second press cannot run the callback again.
                _okEvent = null; 
            }
        }
    }
}
