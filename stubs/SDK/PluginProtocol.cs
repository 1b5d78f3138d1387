// Stands for the platform SDK's plugin base (namespace game): the common part of the user,
// payment, crash and ad-tracking plugins. A plugin answers its listener by calling the listener
// object's method of the given name with one text "code=<n>&msg=<text>", as the engine's
// SendMessage would. No channel plugin can be had here, so a plugin supports no optional
// function: isFunctionSupported answers false and such a call is only logged.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace game
{
    public abstract class PluginProtocol
    {
        private object listener;
        private string listenerMethod;
        private readonly HashSet<string> supportedFunctions = new HashSet<string>();

        public void setListener(object target, string method)
        {
            listener = target;
            listenerMethod = method;
        }

        public bool isFunctionSupported(string functionName)
        {
            return supportedFunctions.Contains(functionName);
        }

        public void callFuncWithParam(string functionName, GameParam param)
        {
            Console.WriteLine(GetType().Name + "." + functionName + (isFunctionSupported(functionName) ? string.Empty : ": not supported"));
        }

        public string callStringFuncWithParam(string functionName, GameParam param)
        {
            callFuncWithParam(functionName, param);
            return string.Empty;
        }

        /// <summary>
        /// Reports one result to the listener.
        /// </summary>
        protected void Notify(int code, string msg)
        {
            if (listener == null || listenerMethod == null)
            {
                return;
            }
            MethodInfo method = listener.GetType().GetMethod(listenerMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);
            if (method == null)
            {
                return;
            }
            Dictionary<string, string> message = new Dictionary<string, string>();
            message["code"] = code.ToString();
            message["msg"] = msg ?? string.Empty;
            method.Invoke(listener, new object[] { GameUtil.dictionaryToString(message) });
        }
    }
}
