/*
 * Wraps a decoded server response dictionary and exposes its standard fields as properties. The
 * dictionary constructor hands the message to Init, which copies out the result code, error text,
 * module, action, payload and restore time. The parameterless constructor leaves every field at
 * its default. Init is protected and virtual, so a derived class can call or extend it.
 */
using System;
using System.Collections.Generic;
using GameSDK;
using GameConfig;

namespace GameHTTP {
    public class HTTPMessage {
        protected Dictionary<string, object> _httpMessage;
        protected ServerErrorCode _errorCode;
        protected string _errorMsg;
        protected string _module;
        protected string _action;
        protected object _data;
        protected int _restoreTime;

        public HTTPMessage() {
        }

        public HTTPMessage(Dictionary<string, object> message) {
            Init(message);
        }

        public Dictionary<string, object> HttpMessage {
            get { return _httpMessage; }
        }

        public ServerErrorCode ErrorCode {
            get { return _errorCode; }
        }

        public string ErrorMsg {
            get { return _errorMsg; }
        }

        public string Module {
            get { return _module; }
            set { _module = value; }
        }

        public string Action {
            get { return _action; }
            set { _action = value; }
        }

        public object Data {
            get { return _data; }
        }

        public int RestoreTime {
            get { return _restoreTime; }
        }


        /// <summary>
        /// Reads the keys "ret" (cast to ServerErrorCode), "errMsg", "mod", "act", "data" and
        /// "restoreTime". The source dictionary stays reachable through HttpMessage.
        /// </summary>
        protected virtual void Init(Dictionary<string, object> message) {
            _httpMessage = message;
            _errorCode = (ServerErrorCode)_httpMessage.intValue("ret");
            _errorMsg = _httpMessage.stringValue("errMsg");
            _module = _httpMessage.stringValue("mod");
            _action = _httpMessage.stringValue("act");
            _data = _httpMessage.objectValue("data");
            _restoreTime = _httpMessage.intValue("restoreTime");
        }
    }
}
