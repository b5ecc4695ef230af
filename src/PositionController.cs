using StreamDeckLogger;
using System;
using System.Collections.Generic;

namespace MouseMove
{
    /// <summary>
    /// The temporary (dynamic) positions the items keep, by action and item key. They are shared by
    /// all actions and last while the plug-in runs.
    /// </summary>
    internal class PositionController
    {
        private static PositionController instance = null;
        private static object instanceLock = new object();

        public static PositionController Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new PositionController();
                    }
                    return instance;
                }
            }
        }

        private object positionLock = new object();
        private Dictionary<string, int> xPositions = new Dictionary<string, int>();
        private Dictionary<string, int> yPositions = new Dictionary<string, int>();

        /// <summary>
        /// Null when no position is kept for the key.
        /// </summary>
        public int? GetXPosition(string key)
        {
            lock (positionLock)
            {
                return xPositions.TryGetValue(key, out int x) ? x : null;
            }
        }

        public int? GetYPosition(string key)
        {
            lock (positionLock)
            {
                return yPositions.TryGetValue(key, out int y) ? y : null;
            }
        }

        public void SaveXPosition(string key, int value)
        {
            lock (positionLock)
            {
                xPositions[key] = value;
            }
        }

        public void SaveYPosition(string key, int value)
        {
            lock (positionLock)
            {
                yPositions[key] = value;
            }
        }

        public void ClearPosition(string key)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"PositionController:ClearPosition [{key}]");
            lock (positionLock)
            {
                xPositions.Remove(key);
                yPositions.Remove(key);
            }
        }

        public void ClearAllPositions()
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"PositionController:ClearAllPositions []");
            lock (positionLock)
            {
                xPositions.Clear();
                yPositions.Clear();
            }
        }
    }
}
