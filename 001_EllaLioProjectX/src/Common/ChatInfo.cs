/*
 * ChatInfo carries a chat message's source, content type, sender, language and read flag.
 * ChatContentText and ChatContentShip extend it with a text payload or a ship-fitting payload.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common {
  public class ChatInfo {
    public ChatSrcType m_srcType;
    public ChatContentType m_contentType;
    public PlayerSimplestInfo m_playerInfo;
    public EllaLio.ConfigData.LanguageType m_languageType;
    public bool m_isRead;

    public ChatInfo() {
      // The sender info is created here, so every derived message starts with a non-null
      // m_playerInfo.
      m_playerInfo = new PlayerSimplestInfo();
    }

  }

  public class ChatContentText : ChatInfo {
    public string m_text;
    public int m_stringId;
    public List<EllaLio.ConfigData.FormatStringParamInfo> m_formatStrParamList;
    public bool m_showTranslate;

    public ChatContentText() {
      // Starts empty rather than null, so callers can add parameters without a null check.
      m_formatStrParamList = new List<EllaLio.ConfigData.FormatStringParamInfo>();
    }

  }

  public class ChatContentShip : ChatInfo {    
    public int m_shipConfId;
    public string m_shipName;  
    public ShipSlotGroupInfo[] m_highSlotList;
    public AmmoInfo[] m_highSlotAmmoList;
    
    public List<ShipSlotGroupInfo> m_middleSlotList;
    public List<ShipSlotGroupInfo> m_lowSlotList;

    public ChatContentShip() {
      // Both high-slot arrays are fixed at three entries, while the middle and low slots are
      // growable lists.
      m_highSlotList = new ShipSlotGroupInfo[3];
      m_highSlotAmmoList = new AmmoInfo[3];
      m_middleSlotList = new List<ShipSlotGroupInfo>();
      m_lowSlotList = new List<ShipSlotGroupInfo>();
    }
  }

}
