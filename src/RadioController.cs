using StreamDeckLogger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MouseMove
{
    /// <summary>
    /// The remote trigger's receiving side: slots attach with a Remote ID, and a send with that ID
    /// calls back every slot attached with it.
    /// </summary>
    internal class RadioController
    {
        private static RadioController instance = null;
        private static object instanceLock = new object();

        public static RadioController Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new RadioController();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Called with the key the slot attached with.
        /// </summary>
        public delegate void RadioCallback(string key);

        private class Receiver
        {
            public string RemoteId;
            public string Key;
            public RadioCallback Callback;
        }

        private object receiverLock = new object();
        private List<Receiver> receivers = new List<Receiver>();

        /// <summary>
        /// A slot is attached once: attaching its key again replaces the earlier link, and an empty
        /// Remote ID leaves the slot unlinked.
        /// </summary>
        public void Attach(int row, int column, string remoteId, string key, string deviceId, RadioCallback callback)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"RadioController:Attach [{deviceId} ({row},{column}) key={key}, remoteId={remoteId}]");
            lock (receiverLock)
            {
                receivers.RemoveAll(x => x.Key == key);
                if (!string.IsNullOrEmpty(remoteId))
                {
                    receivers.Add(new Receiver { RemoteId = remoteId, Key = key, Callback = callback });
                }
            }
        }

        public void Detach(int row, int column, string remoteId, string key, string deviceId, RadioCallback callback)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"RadioController:Detach [{deviceId} ({row},{column}) key={key}, remoteId={remoteId}]");
            lock (receiverLock)
            {
                receivers.RemoveAll(x => x.Key == key && x.RemoteId == remoteId);
            }
        }

        /// <summary>
        /// Calls back every slot attached with the Remote ID, on the sender's thread.
        /// </summary>
        public void Send(string remoteId)
        {
            if (string.IsNullOrEmpty(remoteId)) return;

            List<Receiver> targets;
            lock (receiverLock)
            {
                targets = receivers.Where(x => x.RemoteId == remoteId).ToList();
            }
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"RadioController:Send [remoteId={remoteId}, receivers={targets.Count}]");

            foreach (Receiver target in targets)
            {
                target.Callback(target.Key);
            }
        }
    }
}
