/*
 * Guild action checks: the minimum jump distance to a target system is a parameter of the
 * information-point cost, its jump multiplier and the info-point check, and four checks report
 * failure through a ref errCode.
 */
namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// errCode is passed by ref, so callers must assign it before the call, unlike an out
    /// parameter.
    /// </summary>
    public interface IGuildActionBase
    {
        // 计算到目标星域所需要跳跃的最小距离
        int CalcGuildMinJumpDistance2TargetSolarSystem(GDBHelper gdbHelper, int solarSystemId);

        // 计算工会行动所需的情报点
        ulong CalcGuildActionInfomationPointCost(EllaLio.ConfigData.ConfigDataGuildActionInfo guildActionConfig, int solarSystemId, int minJumpDistance);

        // 得到跳跃所需情报点的系数
        float CalcInfoPointJumpMulti(EllaLio.ConfigData.ConfigDataGuildActionInfo guildActionConfig, int minJumpDistance);

        // 通用判断星系安等级是否满足，结果已经赋值到errCode中
        bool CheckSecurityLevel(int solarSystemId, ref int errCode);
        // 通用判断主权等级是否满足，结果已经赋值到errCode中
        bool IsSolarSystemSovereignLevelFit(int guildConfigId, int solarSystemId, ref int errCode);
        // 通用判断主权满足，结果已经赋值到errCode中
        bool IsSovereignFit(int guildConfigId, int solarSystemId, ref int errCode);
        // 通用判断工会信息点满足，结果已经赋值到errCode中
        bool IsEnoughInfoPoint(int guildConfigId, int solarSysId, int minJumpDis, ref int errCode);
    }
}
