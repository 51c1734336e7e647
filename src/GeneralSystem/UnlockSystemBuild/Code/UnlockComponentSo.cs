using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.UnlockSystemBuild.Code
{
    /// <summary>
    /// Lock state is persisted as text through dataUnlockComponent, with "1" for unlocked and "0"
    /// for locked.
    /// </summary>
    [CreateAssetMenu(fileName = "Unlock Component", menuName = "GameLogic/Unlock System/Unlock Component", order = 1)]
    public class UnlockComponentSo : ScriptableObject
    {
        /// <summary>
        /// Is lock by default?
        /// </summary>
        public bool isLockByDefault;

        /// <summary>
        /// Data unlock component
        /// </summary>
        public DataItemSettings dataUnlockComponent;
        
        /// <summary>
        /// if true. This object will be show a message when is lock
        /// </summary>
        public bool showMsgWhenLock;
        
        /// <summary>
        /// Msg
        /// </summary>
        [ConditionalProperty(nameof(showMsgWhenLock))]
        public string msgWhenLock;
        
        /// <summary>
        /// if true. This object will be show a message when is unlock
        /// </summary>
        public bool showMsgWhenUnlock;
        
        /// <summary>
        /// Msg
        /// </summary>
        [ConditionalProperty(nameof(showMsgWhenUnlock))]
        public string msgWhenUnlock;
        
        /// <summary>
        /// Check if unlock
        /// </summary>
        /// <returns></returns>
        public bool CheckIsUnLock()
        {
            // Anything other than exactly "1", including missing data, counts as locked.
            var valueData = dataUnlockComponent.LoadData();
            return valueData == "1";
        }
        
        /// <summary>
        /// Lock this object
        /// </summary>
        public void Lock()
        {
            // Saving "0" explicitly overwrites an earlier unlock.
            dataUnlockComponent.SaveData("0");
        }
        
        /// <summary>
        /// Unlock this object
        /// </summary>
        public void Unlock()
        {
            dataUnlockComponent.SaveData("1");
        }
    }
}
