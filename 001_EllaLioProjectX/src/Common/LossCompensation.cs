/*
 * Loss compensation records. LostItem wraps one lost item with its compensation status, the kind
 * and name of the donator, and the compensation time. LossCompensation groups such items with
 * status, timing, close reason, the compensated user, the kill's winner and loser, and two star
 * system ids. The default constructor gives an empty item list.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 玩家损失赔偿-单个物品信息
    /// </summary>
    [Serializable]
    public class LostItem
    {
        public LostItemInfo m_item;
        public ItemCompensationStatus m_compensationStatus;
        public ItemCompensationDonatorType m_compensationDonatorType;
        public string m_compensationDonatorName;
        public DateTime m_compensationTime;   // 补偿时间，如果状态等于赔偿中有用

        public LostItem()
        {
        }

        /// <summary>
        /// Stores the given item; status, donator and time keep their defaults.
        /// </summary>
        public LostItem(LostItemInfo item)
        {
            m_item = item;
        }
    }

    [Serializable]
    public class LossCompensation
    {
         public ulong m_InstanceId;   // 赔偿记录id
         public CompensationStatus m_compensationStatus;  // 赔偿状态    
         public DateTime m_compensationCreateTime;  //赔偿下发时间 
         public DateTime m_compensationCloseTime;  //赔偿关闭时间 
         public CompensationCloseReason m_compensationCloseReason; // 赔偿关闭原因
         public List<LostItem> m_lostItemList;            // 可以赔偿/赔偿中/已经赔偿的物品信息
         public string m_userName;                        // 被赔偿的对象
         public string m_userId;                       // 被赔偿的对象
         public DateTime m_killTime;                         // 击杀时间
         public KillRecordOpponentInfo m_winnerInfo;         // 胜利方信息
         public KillRecordOpponentInfo m_loserInfo;         // 失败方信息
         public int m_killSolarSystemId;   // 击杀发生地
         public int m_userMotherShipSolarSystemId;  // 玩家当前旗舰的所在地    

        public LossCompensation()
        {
            m_lostItemList = new List<LostItem>();
        }

        public LossCompensation(List<LostItem> lostItemList)
        {
            m_lostItemList = new List<LostItem>();
            // Keeps the caller's list object itself, so later changes through either reference
            // affect both; a null argument leaves the list null.
            m_lostItemList = lostItemList;
        }
    }
}
