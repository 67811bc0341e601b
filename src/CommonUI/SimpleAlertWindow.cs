/*
 * Generic alert popup with up to two buttons and optional ok and cancel callbacks. The
 * constructors only record the title, content, layout and callbacks through updateView; OnInit
 * applies them to the AlertNode and picks the status page from the SimpleAlertWindowType. The
 * confirm and close buttons both route to OkEvent, the cancel button to CancelEvent, and
 * CloseWindowDoEvent also runs a still-pending cancel callback. Each callback runs at most once
 * because it is nulled after it fires.
 */
using ButtonUI;
using FairyGUI;
using UnityEngine;

namespace CommonUI
{
    /// <summary>
    /// 会弹出的提示界面
    /// </summary>
    public class SimpleAlertWindow : PopupWindow<AlertNode>
    {
        /// <summary>
        /// When set, the matching button press runs its callback but skips CloseBtnEvent, leaving
        /// the window open.
        /// </summary>
        public bool stayAfterCancelEvent = false;
        public bool stayAfterConfirmEvent = false;

        private string _title;
        private string _content;
        private string _okBtnTitle;
        private SimpleAlertWindowType _type;


        public SimpleAlertWindow(string title, string content)
        {
            updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
            _okEvent = null;
            _cancelEvent = null;
        }

        public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null)
        {
            updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
            _okEvent = okEvent;
            _cancelEvent = null;
        }

        /// <summary>
        /// Choosing this overload gives the two-button confirmBtn layout even when cancelEvent is
        /// null, while the one-callback overload above gives the ok-only layout.
        /// </summary>
        public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null)
        {
            updateView(title, content, SimpleAlertWindowType.ConfirmBtn);
            _okEvent = okEvent;
            _cancelEvent = cancelEvent;
        }

        /// <summary>
        /// The only overload taking an explicit layout and a custom ok-button title; any type other
        /// than OnlyOkBtn or ConfirmBtn shows the noBtn page.
        /// </summary>
        public SimpleAlertWindow(string title, string content, SimpleAlertWindowType type = SimpleAlertWindowType.OnlyOkBtn,
        AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null, string okBtnTitle = null)
        {
            updateView(title, content, type, okBtnTitle);
            _okEvent = okEvent;
            _cancelEvent = cancelEvent;
        }

        public AlertConfirmButton ConfirmButton
        {
            get { return this._mainNode.contentNode.confirmButton; }
        }

        public AlertCancelButton CancelButton
        {
            get { return this._mainNode.contentNode.cancelButton; }
        }

        /// <summary>
        /// Records values only and touches no view; OnInit reads these fields to build the view.
        /// </summary>
        private void updateView(string title, string content, SimpleAlertWindowType type, string okBtnTitle = null)
        {
            PackageName = "CommonUI";
            ResourceName = "AlertNode";
            _title = title;
            _content = content;
            _type = type;
            _okBtnTitle = okBtnTitle;
        }

        /// <summary>
        /// Any close through this path also fires a cancel callback that is still pending, and the
        /// nulling in DoCancelEvent keeps it to a single run.
        /// </summary>
        public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
        {
            base.CloseWindowDoEvent(removedFromStageEvent);
            DoCancelEvent();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void OnInit()
        {
            base.OnInit();
            _mainNode.contentNode.confirmButton.status.selectedPage = "ok";
            _mainNode.contentNode.confirmButton.onClick.Add(OkEvent);
            _mainNode.contentNode.cancelButton.onClick.Add(CancelEvent);
            // The close button counts as confirmation: it fires the ok callback, not the cancel
            // one.
            _mainNode.contentNode.closeButton.onClick.Add(OkEvent);


            switch(_type)
            {
                case SimpleAlertWindowType.OnlyOkBtn:
                    _mainNode.contentNode.status.selectedPage = "onlyOkBtn";
                    break;
                case SimpleAlertWindowType.ConfirmBtn:
                    _mainNode.contentNode.status.selectedPage = "confirmBtn";
                    break;
                default:
                    _mainNode.contentNode.status.selectedPage = "noBtn";
                    break;
            }
            // A null title or content is shown as empty text instead of keeping the node's own
            // text.
            _mainNode.contentNode.background.text = _title == null ? string.Empty : _title;
            _mainNode.contentNode.contentLabel.text = _content == null ? string.Empty : _content;
            // Without a custom title, the confirm button keeps the label from its resource.
            if(_okBtnTitle != null)
            {
                _mainNode.contentNode.confirmButton.title = _okBtnTitle;
            }
        }

        /// <summary>
        /// Changes the message after the window is built; a null content clears the field but
        /// leaves the label showing the old text.
        /// </summary>
        public void SetViewContent(string content)
        {
            _content = content;
            if(_content != null)
            {
                this._mainNode.contentNode.contentLabel.text = _content;
            }
        }

        public event AlertWindowOkEvent _okEvent;
        public event AlertWindowOkEvent _cancelEvent;

        private void OkEvent()
        {
            if(!stayAfterConfirmEvent)
            {
                CloseBtnEvent();
            }
            if(_okEvent != null)
            {
                _okEvent();
                // Nulling after the call means repeated presses, possible when
                // stayAfterConfirmEvent keeps the window open, run the callback only once.
                _okEvent = null; 
            }
        }

        private void CancelEvent()
        {
            if(!stayAfterCancelEvent)
            {
                CloseBtnEvent();
            }
            // Shared with CloseWindowDoEvent, so cancel presses and other closes both go through
            // one null check and one clearing step.
            DoCancelEvent();
        }

        private void DoCancelEvent()
        {
            if(_cancelEvent != null)
            {
                _cancelEvent();
                _cancelEvent = null; 
            }
        }
    }
}
