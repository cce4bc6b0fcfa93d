using System;
using System.Collections.Generic;

namespace MelreRen
{
    [Serializable]
    public class UIFrameworkSaveData
    {
        /// <summary>
        /// Counts keyed by string, presumably one entry per view.
        /// </summary>
        public Dictionary<string, int> UIViewShowCount;
        public Dictionary<string, int> UIViewHideCount;
    }
}
