/*
 * Fills one entry of a star-map jump-target list from a tunnel info record and reports that
 * entry's tunnel identifier when its toggle turns on. SetInfo binds the identifier, toggle state,
 * type icon and label, while SetSolarSystemId sets the star name separately. OnSelectedChanged
 * raises EventOnSelected with the identifier stored by the latest SetInfo.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class StarMapJumpTargetUIController : UIControllerBase
	{
		[AutoBind("./StarText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_starName;

		[AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_driverName;

		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public ToggleEx m_toggle;

		[AutoBind("./TargetType", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_typeIcon;

		public ulong m_tunnelId;

		public event Action<ulong> EventOnSelected;

		private const string StatTunnelBuilding = "TunnelBuilding";

		private const string StatFlagShip = "FlagShip";

		private const string StatRandom = "Random";

		public StarMapJumpTargetUIController()
			: base()
		{
		}

		public void SetInfo(GuildTeleportTunnelEffectInfoClient info, bool selected)
		{
			gameObject.SetActive(true);
			// A null info marks the random-transport entry, so subscribers receive identifier 0
			// for it.
			m_tunnelId = info == null ? 0UL : info.m_instanceId;
			// Setting isOn here happens before the listener is replaced, after m_tunnelId is
			// updated, so a selection it raises reports the new identifier.
			m_toggle.isOn = selected;
			// Clearing before adding keeps repeated SetInfo calls on a reused entry from
			// registering OnSelectedChanged more than once.
			m_toggle.onValueChanged.RemoveAllListeners();
			m_toggle.onValueChanged.AddListener(OnSelectedChanged);
			if (info != null)
			{
				m_typeIcon.SetToUIStateExtra(info.m_isCreatedByFlagShip ? StatFlagShip : StatTunnelBuilding, false, true, null);
				// Flagship tunnels show the guild code in brackets before the driver name, so code
				// X and driver Y give "[X]Y". Other tunnels show the teleport-station building
				// name.
				m_driverName.text = (info.m_isCreatedByFlagShip ? string.Format("[{0}]{1}", info.m_flagShipExtraInfo.m_flagShipGuildCodeName, info.m_flagShipExtraInfo.m_flagShipDriverName) : GuildUIHelper.GetGuildBuildingName(GuildBuildingType.GuildBuildingType_GuildTeleportStation));
			}
			else
			{
				m_typeIcon.SetToUIStateExtra(StatRandom, false, true, null);
				m_driverName.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RandomTransport, new object[0]);
			}
		}

		public void SetSolarSystemId(int solarSystemId)
		{
			GDBSolarSystemSimpleInfo gDBSolarSystemSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
			this.m_starName.text = StarMapUIHelper.GetSolarSystemName(gDBSolarSystemSimpleInfo);
		}

		private void OnSelectedChanged(bool selected)
		{
			// Turning the toggle off raises nothing, so only selections reach subscribers.
			if (selected && this.EventOnSelected != null)
			{
				this.EventOnSelected(m_tunnelId);
			}
		}
	}
}
