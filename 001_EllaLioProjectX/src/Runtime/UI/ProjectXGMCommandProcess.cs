/*
 * Parses a typed GM command line, fills in client-side context for a few known commands and
 * forwards a command string to the server through the player context. PreproccessCmd splits the
 * text into a command word and key/value pairs. Known commands go to handlers that read from the
 * open UI task (hangar, solar system or captain list), log values locally and rewrite the command
 * so the server gets concrete IDs instead of the typed shorthand. A handler returning false ends
 * processing with a warning and a tip, and nothing is sent; unrecognised commands are forwarded
 * unchanged.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    class ProjectXGMCommandProcess
    {
        /// <summary>
        /// Entry point for one GM line; null or empty input is ignored without any message.
        /// </summary>
        public void PreproccessCmd(string gmCommond)
        {
            if (string.IsNullOrEmpty(gmCommond))
            {
                return;
            }

            string commond = null;
            List<KeyValuePair<string, string>> parameterStrs = new List<KeyValuePair<string, string>>();

            // Spaces, commas, colons and equals signs all separate tokens, so "Index=2", "Index 2"
            // and "Index:2" parse the same. Runs of separators yield no empty tokens.
            char[] splitChar = { ' ', ',', ':', '=' };
            string[] parameterList = gmCommond.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

            // After the command word the token count must be even so the tokens pair up as key,
            // value. Example: "GMShowStats seconds=5" gives 3 tokens, (3-1)%2 is 0 and it passes;
            // "GMShowStats 5" gives 2 tokens, (2-1)%2 is 1 and it is rejected.
            if (parameterList == null || (parameterList.Length - 1) % 2 == 1)
            {
                Debug.LogWarning("GM指令参数格式不正确");
                TipWindowUITask.ShowTipWindow("操作失败");
                return;
            }

            // The command word and keys are upper-cased so they match case-insensitively, but
            // values keep their case, which matters when property names go through Enum.Parse.
            commond = parameterList[0].ToUpper().Trim();
            for (int index = 1; index < parameterList.Length; index += 2)
            {
                parameterStrs.Add(new KeyValuePair<string, string>(parameterList[index].ToUpper().Trim(), parameterList[index + 1].Trim()));
            }

            // On success each handler has replaced gmCommond through its ref parameter, and that
            // rewritten string is what gets sent at the end.
            switch (commond)
            {
                case "GMHANGERQUARYPROPERTIES": // 查询停机坪中的飞船属性
                    if (!ProcessHangarQuaryPropertiesCmd(parameterStrs, ref gmCommond))
                    {
                        return;
                    }
                    break;
                case "GMSPACEQUARYPROPERTIES": // 查询太空中的飞船属性
                    if (!ProcessSpaceQuaryPropertiesCmd(parameterStrs, ref gmCommond))
                    {
                        return;
                    }
                    break;
                case "GMSPACEQUARYSHIP": // 查询太空中的飞船
                    if (!ProcessSpaceShipCmd(parameterStrs, ref gmCommond))
                    {
                        return;
                    }
                    break;
                case "GMADDBUFTOTARGETSHIP":  // 增加Buff给指定飞船
                    if (!ProcessTargetSpaceShipCmd(parameterStrs, ref gmCommond))
                    {
                        return;
                    }
                    break;
                // Only the first pair's value is read and its key is ignored. With a parameter the
                // stats view is shown locally and nothing is sent to the server; with no
                // parameters the case falls through and the original text is sent.
                case "GMSHOWSTATS": //显示Unity引擎状况，输入seconds表示界面显示时间
                    if (parameterStrs.Count > 0)
                    {
                        var paramter = parameterStrs[0];
                        float seconds;
                        if (Single.TryParse(paramter.Value, out seconds))
                            GameObject.FindObjectOfType<Stats>().ShowStatsByGm(seconds);
                        else
                            TipWindowUITask.ShowTipWindow("输入的时间不合法");
                        return;
                    }
                    break;
                case "GMCAPTAINQUARYPROPERTIES": // 查询舰长的属性
                    if (!ProcessCaptainQuaryPropertiesCmd(parameterStrs, ref gmCommond))
                    {
                        return;
                    }
                    break;
                // Commands without a local handler go to the server exactly as typed.
                default:
                    break;
            }

            // Reached only when no handler rejected the input, so gmCommond holds either the
            // original text or a handler's rewrite.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.SendGMReq(gmCommond);
        }

        /// <summary>
        /// Turns a 1-based hangar position and a property into the hangar's own index, logs the
        /// locally computed value and rewrites the command with that index and the property's
        /// numeric id.
        /// </summary>
        private bool ProcessHangarQuaryPropertiesCmd(List<KeyValuePair<string, string>> parameterList, ref string gmCommond)
        {
            int hangarIndex = -2;
            float propertyValue = -1f;
            // Stays -1 if no INDEX key is given, and a missing PROPERTYID leaves the property id
            // at 0.
            int index = -1;
            PropertiesId propertyId = 0;

            // Keys are handled in order, so a repeated key keeps its last value and unknown keys
            // are skipped.
            foreach (var item in parameterList)
            {
                switch (item.Key)
                {
                    case "INDEX":
                        try
                        {
                            index = int.Parse(item.Value);
                            --index;  // Index从1开始
                        }
                        catch
                        {
                            Debug.LogWarning("输入的Index值不合法");
                            TipWindowUITask.ShowTipWindow("查询失败");
                            return false;
                        }

                        break;
                    case "PROPERTYID":
                        try
                        {
                            // Enum.Parse accepts a member name, matched case-sensitively, or a
                            // numeric string; anything else throws, which fails the query.
                            propertyId = (PropertiesId)Enum.Parse(typeof(PropertiesId), item.Value);
                        }
                        catch
                        {
                            Debug.LogWarning("输入的PropertiesId值不合法");
                            TipWindowUITask.ShowTipWindow("查询失败");
                            return false;
                        }

                        break;
                }
            }

            var shipHangarUITask = UIManager.Instance.FindUITaskWithName("ShipHangarUITask", true) as ShipHangarUITask;
            if (shipHangarUITask == null)
            {
                Debug.LogWarning("当前界面无法查询停机坪中的飞船，请进入停机坪界面进行查询");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            // The hangar UI maps the 0-based list position to the index sent to the server, and a
            // negative result means the position could not be used.
            hangarIndex = shipHangarUITask.GetHangarIndexFromIndex(index);
            if (hangarIndex < 0)
            {
                Debug.LogWarning("index数值错误");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }
            propertyValue = shipHangarUITask.GetPropertyValue(index, propertyId);
            // The :D format writes the enum as its number, so the server gets for example
            // "GMHangerQuaryProperties Index=3 PropertyId=12" whether a name or a number was
            // typed.
            gmCommond = string.Format("GMHangerQuaryProperties Index={0} PropertyId={1:D}", hangarIndex, propertyId);
            // Adding 1 back shows the position as it was typed, before parsing made it 0-based.
            Debug.LogWarning(string.Format("停机坪第{0}艘船{1}属性（id={1:D}）值：{2}", index + 1, propertyId, propertyValue));

            return true;
        }

        /// <summary>
        /// Same flow for a ship in space. The TARGET word picks the ship ID from GetSelfShipID
        /// (SELF) or GetTargetShipID (TARGET), and the rewritten command carries that numeric ID in
        /// place of the word.
        /// </summary>
        private bool ProcessSpaceQuaryPropertiesCmd(List<KeyValuePair<string, string>> parameterList, ref string gmCommond)
        {
            uint targetID = 0;
            string targeStr = null;
            PropertiesId propertyId = 0;

            foreach (var item in parameterList)
            {
                switch (item.Key)
                {
                    case "TARGET":
                        // Upper-cased so that "self", "Self" and "SELF" all match the cases below.
                        targeStr = item.Value.ToUpper();
                        break;
                    case "PROPERTYID":
                        try
                        {
                            propertyId = (PropertiesId)Enum.Parse(typeof(PropertiesId), item.Value);
                        }
                        catch
                        {
                            Debug.LogWarning("输入的PropertiesId值不合法");
                            TipWindowUITask.ShowTipWindow("查询失败");
                            return false;
                        }

                        break;
                }
            }

            if (string.IsNullOrEmpty(targeStr))
            {
                Debug.LogWarning("无target参数或参数未赋值");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            var solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (solarSystemUITask == null)
            {
                Debug.LogWarning("当前界面无法查询太空中中的飞船，请进入太空中再进行查询");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            switch (targeStr)
            {
                case "SELF":
                    targetID = solarSystemUITask.GetSelfShipID();
                    break;
                case "TARGET":
                    targetID = solarSystemUITask.GetTargetShipID();
                    break;
            }

            // Zero covers both an unrecognised TARGET word, which leaves the initial value, and an
            // ID of 0 returned by the UI task.
            if (targetID == 0)
            {
                Debug.LogWarning("target参数错误或未选中目标");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            float value = solarSystemUITask.GetPropertyValue(targetID, propertyId);
            gmCommond = string.Format("GMSpaceQuaryProperties Target={0} PropertyId={1:D}", targetID, propertyId);
            Debug.LogWarning(solarSystemUITask.GetLogMsg(targetID, propertyId, value));
            return true;
        }

        /// <summary>
        /// Checks a TARGET word and an optional BUFID, then rewrites the command with the resolved
        /// ship ID; no local value is read or logged here. A missing BUFID is sent as 0.
        /// </summary>
        private bool ProcessSpaceShipCmd(List<KeyValuePair<string, string>> parameterList, ref string gmCommond)
        {
            uint targetID = 0;
            string targeStr = null;
            int buffId = 0;

            foreach (var item in parameterList)
            {
                switch (item.Key)
                {
                    case "TARGET":
                        targeStr = item.Value.ToUpper();
                        break;
                    case "BUFID":
                        // Convert.ToInt32 throws on non-numeric text; that is reported as a failed query.
                        try
                        {
                            buffId = Convert.ToInt32(item.Value);
                        }
                        catch
                        {
                            Debug.LogWarning("输入的BufId值不合法");
                            TipWindowUITask.ShowTipWindow("查询失败");
                            return false;
                        }
                        break;
                }
            }

            if (string.IsNullOrEmpty(targeStr))
            {
                Debug.LogWarning("无target参数或参数未赋值");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            var solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (solarSystemUITask == null)
            {
                Debug.LogWarning("当前界面无法查询太空中中的飞船，请进入太空中再进行查询");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }
            switch (targeStr)
            {
                case "SELF":
                    targetID = solarSystemUITask.GetSelfShipID();
                    break;
                case "TARGET":
                    targetID = solarSystemUITask.GetTargetShipID();
                    break;
            }

            if (targetID == 0)
            {
                Debug.LogWarning("target参数错误或未选中目标");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            gmCommond = string.Format("GMSpaceQuaryShip Target={0} BufId={1}", targetID, buffId);
            return true;
        }

        /// <summary>
        /// Always uses the currently selected ship, so any TARGET key that was typed is ignored.
        /// Only BUFID is read, and it defaults to 0.
        /// </summary>
        private bool ProcessTargetSpaceShipCmd(List<KeyValuePair<string, string>> parameterList, ref string gmCommond)
        {
            uint targetID = 0;
            int buffId = 0;

            foreach (var item in parameterList)
            {
                switch (item.Key)
                {
                    case "BUFID":
                        try
                        {
                            buffId = Convert.ToInt32(item.Value);
                        }
                        catch
                        {
                            Debug.LogWarning("输入的BufId值不合法");
                            TipWindowUITask.ShowTipWindow("操作失败");
                            return false;
                        }
                        break;
                }
            }

            var solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (solarSystemUITask == null)
            {
                Debug.LogWarning("当前界面无法查询太空中中的飞船，请进入太空中再进行查询");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }

            targetID = solarSystemUITask.GetTargetShipID();
            if (targetID == 0)
            {
                Debug.LogWarning("target参数错误或未选中目标");
                TipWindowUITask.ShowTipWindow("查询失败");
                return false;
            }
            // Example: with selected ship 1005 and "bufid=7", the server receives
            // "GMADDBUFTOTARGETSHIP Target=1005 BUFID=7".
            gmCommond = string.Format("GMADDBUFTOTARGETSHIP Target={0} BUFID={1}", targetID, buffId);

            return true;
        }

        /// <summary>
        /// Reads the property from the captain selected in the captain list UI, then sends that
        /// captain's instance ID as Target together with the numeric property id.
        /// </summary>
        private bool ProcessCaptainQuaryPropertiesCmd(List<KeyValuePair<string, string>> parameterList, ref string gmCommond)
        {
            PropertiesId propertyId = 0;

            foreach (var item in parameterList)
            {
                switch (item.Key)
                {
                    case "PROPERTYID":
                        try
                        {
                            propertyId = (PropertiesId)Enum.Parse(typeof(PropertiesId), item.Value);
                        }
                        catch
                        {
                            Debug.LogWarning("输入的PropertiesId值不合法");
                            TipWindowUITask.ShowTipWindow("查询失败");
                            return false;
                        }

                        break;
                }
            }

            var captainListUITask = UIManager.Instance.FindUITaskWithName("CaptainListUITask", true) as CaptainListUITask;
            // A missing captain list and a missing selection fail the same way, with a localized
            // tip from the string table.
            if (captainListUITask == null || captainListUITask.CurrentSelectedCaptain == null)
            {
                Debug.LogWarning("当前界面无法查询舰长属性，请到舰长休息室界面查询");
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainPropertyQueryFailInCurrUI);
                return false;
            }

            ulong targetID = captainListUITask.CurrentSelectedCaptain.GetInstanceId();
            float propertyValue = captainListUITask.CurrentSelectedCaptain.CalcPropertiesById(propertyId);
            gmCommond = string.Format("GMCaptainQuaryProperties Target={0} PropertyId={1:D}", targetID, propertyId);
            // Both placeholders use the same argument: {0} prints the property name and {0:D} its
            // number.
            Debug.LogWarning(string.Format("舰长飞船{0}属性(id={0:D})值：{1}", propertyId, propertyValue));

            return true;
        }
    }
}
