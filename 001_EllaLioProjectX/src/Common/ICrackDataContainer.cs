/*
 * Crack slot data: a slot that can be extended, a queue of int box item indexes with start and end
 * times for the box in progress, and a list of cracked box indexes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ICrackDataContainer
    {
        CrackSlotInfo GetCrackSlotInfo();

        // CrackSlot扩展
        void ExtendCrackSlot();

        // 为CrackSlot排队增加box
        void CrackSlotQueueAddBox(int boxItemIndex);

        // 更新CrackSlot正在解密box信息
        void UpdateCrackSlotQueue(System.DateTime startTime, System.DateTime endTime);

        // CrackSlot队列删除
        void CrackSlotQueueRemoveBox(int boxItemIndex);

        // 得到已经解密的box列表
        List<int> GetCrackedBoxList();

        // 增加已经解密的box列表
        void CrackedBoxAdd(int boxItemIndex);

        // 删除已经解密的box列表
        void CrackedBoxRemove(int boxItemIndex);
    }
}
