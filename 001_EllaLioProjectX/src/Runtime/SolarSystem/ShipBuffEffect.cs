/*
 * Plays and removes the visual effects of one buff on a ship. Start looks up the buff's effect
 * config and then plays up to three effects: a one-shot attach effect, a looping continue effect
 * and a looping channel effect. It also keeps the detach effect's name so that Stop can end the
 * loops and then play that effect. Each effect string either resolves to a named effect type or is
 * used as an effect path. All effects go through the owner ship's effect controller but play on
 * the source ship, so Start must run before the pause, resume and stop calls.
 */
#region using

using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;

#endregion using

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipBuffEffect
    {
        //buff飞船
        protected SpaceShipController m_ownerShip;

        //buff来源飞船
        protected SpaceShipController m_sourceShip;

        //持续性有名称的特效类型（用于锁定状态）
        protected string m_continueNamedEffectName;
        //挂接的持续特效
        protected SpaceShipEffectBase m_continueEffect;
        //挂接的持续引导特效
        protected SpaceShipEffectBase m_channelEffect;
        //脱离特效名（StartDetachEffect方法进行播放脱离特效）
        protected string m_detachEffectName;

        /// <summary>
        /// The owner ship is only used to reach its effect controller, so it must be non-null
        /// before any effect is played or stopped.
        /// </summary>
        public ShipBuffEffect(SpaceShipController ownerShip)
        {
            m_ownerShip = ownerShip;
        }

        /// <summary>
        /// The source ship is set first because every effect helper below plays its effect on it.
        /// </summary>
        public void Start(LBBufBase buf, SpaceShipController buffSourceShip)
        {
            m_sourceShip = buffSourceShip;

            ConfigDataBufInfo bufConf = buf.GetConfInfo();
            ConfigDataBufEffectInfo bufEffectConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufEffectInfo(bufConf.BufEffectID);

            // With no effect config, nothing plays and the detach name from any earlier Start
            // stays in place.
            if (bufEffectConf == null)
            {
                Debug.Log(string.Format("ShipBuffEffectStart: not bufEffectConf with bufId = {0}", buf.ConfId));
                return;
            }

            // Attach and detach effects play once and are not tracked; only the continue and
            // channel loops keep handles, so Stop can end them.
            StartAttachEffect(bufEffectConf.AttachEffect);
            StartContinueEffect(bufEffectConf.ContinueEffect);
            StartChannelEffect(bufEffectConf.ChannelEffect, buf);
            m_detachEffectName = bufEffectConf.DettachEffect;
        }

        /// <summary>
        /// Only a path-based continue loop is paused; a named continue effect has no handle here,
        /// so it keeps playing.
        /// </summary>
        public void PauseLoopEffect()
        {
            if (m_continueEffect != null)
            {
                m_continueEffect.PauseEffect();
            }
        }

        public void ResumeLoopEffect()
        {
            if (m_continueEffect != null)
            {
                m_continueEffect.ResumeEffect();
            }
        }

        public void Stop()
        {
            // StartContinueEffect sets either the named name or the loop handle, never both, so
            // only one of these branches has anything to stop.
            if (!string.IsNullOrEmpty(m_continueNamedEffectName))
            {
                if (ShipEffectCtrl.TryGetShipNameEffectType(m_continueNamedEffectName, out ShipNamedEffectType type))
                {
                    ShipEffectCtrl.StopNamedEffect(type);
                }
                m_continueNamedEffectName = null;
            }
            else
            {
                if (m_continueEffect != null)
                {
                    ShipEffectCtrl.StopCommonLoopEffect(m_continueEffect);
                    m_continueEffect = null;
                }
            }
            
            if (m_channelEffect != null)
            {
                ShipEffectCtrl.StopCommonLoopEffect(m_channelEffect);
                m_channelEffect = null;
            }

            // The detach effect plays after the loops are stopped, and its name is kept, not
            // cleared.
            StartDetachEffect(m_detachEffectName);
        }

        /// <summary>
        /// 启动挂接特效
        /// </summary>
        /// <param name="attachEffectName"></param>
        protected void StartAttachEffect(string attachEffectName)
        {
            if (string.IsNullOrEmpty(attachEffectName))
            {
                return;
            }
            // A name that maps to a named effect type is played by type; any other name is treated
            // as an effect path.
            if (ShipEffectCtrl.TryGetShipNameEffectType(attachEffectName, out ShipNamedEffectType type))
            {
                ShipEffectCtrl.PlayNamedEffect(type, m_sourceShip);
            }
            else
            {
                string path = attachEffectName;
                ShipEffectCtrl.PlayCommonOnceEffect(path, m_sourceShip);
            }
        }

        /// <summary>
        /// 启动持续特效
        /// </summary>
        /// <param name="continueEffectName"></param>
        protected void StartContinueEffect(string continueEffectName)
        {
            if (string.IsNullOrEmpty(continueEffectName))
            {
                return;
            }

            if (ShipEffectCtrl.TryGetShipNameEffectType(continueEffectName, out ShipNamedEffectType type))
            {
                // A named effect returns no handle, so its name is stored for Stop to look the
                // type up again.
                m_continueNamedEffectName = continueEffectName;
                ShipEffectCtrl.PlayNamedEffect(type, m_sourceShip);
            }
            else
            {
                var path = continueEffectName;
                // The returned handle is kept for pause, resume and stop.
                m_continueEffect = ShipEffectCtrl.PlayCommonLoopEffect(path, m_sourceShip, 0f);
            }
        }

        /// <summary>
        /// 启动引导特效
        /// </summary>
        /// <param name="channelEffectName"></param>
        protected void StartChannelEffect(string channelEffectName, LBBufBase buf)
        {
            if (string.IsNullOrEmpty(channelEffectName))
            {
                return;
            }
            // Only the channel effect is skipped when there is no source ship; the other helpers
            // pass a null source through.
            if (m_sourceShip == null)
            {
                return;
            }
            var path = channelEffectName;
            m_channelEffect = ShipEffectCtrl.PlayCommonLoopChannelEffect(path, m_sourceShip, 0f);
        }

        protected void StartDetachEffect(string detachEffectName)
        {
            if (string.IsNullOrEmpty(detachEffectName))
            {
                return;
            }
            if (ShipEffectCtrl.TryGetShipNameEffectType(detachEffectName, out ShipNamedEffectType type))
            {
                ShipEffectCtrl.PlayNamedEffect(type, m_sourceShip);
            }
            else
            {
                ShipEffectCtrl.PlayCommonOnceEffect(detachEffectName, m_sourceShip);
            }
        }

        /// <summary>
        /// The controller is fetched from the owner ship on every access rather than cached.
        /// </summary>
        protected ShipEffectController ShipEffectCtrl
        {
            get
            {
                return m_ownerShip.GetShipEffectCtrl();
            }
        }
    }
}
