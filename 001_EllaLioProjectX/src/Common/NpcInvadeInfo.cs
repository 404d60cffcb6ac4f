using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An invasion made by an NPC, shown as the fake character in m_fakeNpcInfo.
    /// </summary>
    [Serializable]
    public class NpcInvadeInfo
    {
        public FakeNpcInfo m_fakeNpcInfo;
    }
}
