/*
 * Declares the events this player context exposes for guild management replies and notices,
 * covering logo, member jobs, message board, warehouse, currency, donations, production lines,
 * wallet, contracts and purchase orders. Only declarations appear here: each event is a multicast
 * delegate that stays null until a handler subscribes, so code that raises one must allow for no
 * subscribers. Most events pass just an int, while some pass a whole protocol message, a list, or
 * nothing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using Protocol = EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

#endregion Using Directives

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// 项目逻辑的玩家上下文（EllaLio.ZendaNex.Runtime.PlayerContext.PlayerContextBase的扩展）
    /// 抽象了ProjectX本身具有的属性
    /// 收集玩家（账号和角色）的属性（由PlayerContextBase和各扩展中的属性结合来实现）
    /// </summary>
    public partial class ProjectXPlayerContext : PlayerContextBase,
        ILBPlayerContext, ILBPlayerContextClient,
        IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider,
        ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        #region 公会LogoSetAck

        /// <summary>
        /// Handlers receive only an int and no protocol message, so any detail beyond that value is
        /// not available through this event.
        /// </summary>
        public event Action<int> EventOnGuildLogoSetAck;

        #endregion 公会LogoSetAck

        #region 公会成员职务更变 MemberJobUpdate

        /// <summary>
        /// Unlike the int-only events, this passes the whole ack message to every handler.
        /// </summary>
        public event Action<Protocol.GuildMemberJobUpdateAck> EventOnGuildMemberJobUpdateAck;

        /// <summary>
        /// Shares the job-update region but carries only an int, not a message object.
        /// </summary>
        public event Action<int> EventOnGuildLeaderTransferAbortAck;

        #endregion 公会成员职务更变 MemberJobUpdate

        #region 公会留言板 GuildMessage

        /// <summary>
        /// The get, write and delete replies for the message board are three separate events, each
        /// with a single int.
        /// </summary>
        public event Action<int> EventOnGuildMessageGetAck;

        public event Action<int> EventOnGuildMessageWriteAck;

        public event Action<int> EventOnGuildMessageDeleteAck;

        #endregion  公会留言板 GuildMessage


        #region 公会任命 Job

        //职务变动的返回
        public event Action<Protocol.GuildMemberJobUpdateNtf> EventOnGuildJobUpdateNtf;

        #endregion 公会任命 Job

        #region 仓库日志获取返回

        /// <summary>
        /// Carries an int only; any log entries are not part of this event's arguments.
        /// </summary>
        public event Action<int> EventOnGuildItemStoreInfoAck;

        #endregion 仓库日志获取返回

        #region 财团金钱变化

        public event Action<int> EventOnGuildCurrencyInfoAck;

        #endregion 财团金钱变化

        #region 玩家擅入捐献Ack---EventGuildDonateTradeMoneyAck

        public event Action<int> EventGuildDonateTradeMoneyAck;

        #endregion 玩家擅入捐献Ack---EventGuildDonateTradeMoneyAck

        #region 公会生产线被摧毁

        /// <summary>
        /// Every handler is given the same List instance, so a handler that changes it alters what
        /// later handlers see.
        /// </summary>
        public event Action<List<ulong>> EventOnGetGuildProductionLineDestoryed;

        #endregion 公会生产线被摧毁

        #region 公会钱包公告设置客户端返回

        public event Action<int> EventOnGuildWalletAnnouncementSetAck;

        #endregion 公会钱包公告设置客户端返回


        #region 公会钱包所有信息获取客户端返回

        /// <summary>
        /// Passes the full wallet info message rather than an int.
        /// </summary>
        public event Action<Protocol.GuildWalletInfoAck> EventOnGuildWalletInfoAck;

        #endregion 公会钱包所有信息获取客户端返回
        #region 合约系统相关

        //获取所有公会合约列表
        public event Action<Protocol.GuildActionInfoAck> EventGuildActionInfoAck;
        //创建公会合约
        public event Action<Protocol.GuildActionCreateAck> EventGuildActionCreateAck;
        //删除公会合约
        public event Action<Protocol.GuildActionDeleteAck> EventGuildActionDeleteAck;
        //合约完成通知
        public event Action<Protocol.GuildActionCompletedOrFailedNtf> EventGuildActionQuestResultNtf;
        //公会合约数据更新
        public event Action<Protocol.GuildActionInfoUpdateAck> EventGuildActionInfoUpdateAck;

        #endregion

        #region 公会采购单

        //获取所有公会采购单列表
        public event Action EventGuildPurchaseOrderListAck;

        //创建公会采购单
        public event Action<int> EventGuildPurchaseOrderCreateAck;

        //修改公会采购单
        public event Action<int> EventGuildPurchaseOrderModifyAck;

        //取消公会采购单
        public event Action<int> EventGuildPurchaseOrderCancelAck;

        //响应公会采购单
        public event Action<int> GuildPurchaseOrderCommitForSellAck;

        //获取竞拍id和当前价格
        public event Action<int> GuildPurchaseAuctionIdAndPriceListAck;

        #endregion

    }
}
