using System;
using System.Collections.Generic;

namespace MelreRen
{
    [Serializable]
    public class UIFrameworkSaveData
    {
        /// <summary>
        /// Counts keyed by view name: how often each view was shown and hidden.
        /// </summary>
        public Dictionary<string, int> UIViewShowCount;
        public Dictionary<string, int> UIViewHideCount;

        /// <summary>
        /// One record per prefab view, filled by the view manager; records describe this session's
        /// instances, so they are not saved.
        /// </summary>
        [NonSerialized]
        internal Dictionary<string, UIFrameworkViewRecord> ViewRecordDictionary;

        /// <summary>
        /// Loads the saved counts (or starts empty) each time it is read; the view manager reads it
        /// once at start.
        /// </summary>
        internal static UIFrameworkSaveData Instance
        {
            get
            {
                UIFrameworkSaveData data = YSRVSaveSystem.LoadOrCreate("YSRV_UIFramework.sav", new UIFrameworkSaveData { UIViewShowCount = new Dictionary<string, int>(), UIViewHideCount = new Dictionary<string, int>() });
                data.ViewRecordDictionary = new Dictionary<string, UIFrameworkViewRecord>();
                return data;
            }
        }

        internal class UIFrameworkViewRecord
        {
            public bool ShouldDestroyRegisteredView;
            public int RegistrationCount { get; set; }
            public object FrameworkViewParams;
            public UIFrameworkData FrameworkData = UIFrameworkData.EmptyData;

            public bool HasData => FrameworkViewParams != null;

            public void GetFrameworkData(out UIFrameworkData data)
            {
                data = FrameworkData;
            }

            public void SetTypical()
            {
                RegistrationCount = 0;
                ShouldDestroyRegisteredView = false;
                SetForNoData();
            }

            public void SetForNoData()
            {
                FrameworkViewParams = null;
                FrameworkData = UIFrameworkData.EmptyData;
            }
        }
    }
}
