/*
 * Gives the loader one IEnumerable per config table: each small holder class has a GetEnumerator
 * that hands one table dictionary to EnumerateTableRows, a shared lazy iterator that yields each
 * row's value as object and drops its int key. The holder's loader field must be set before
 * GetEnumerator is called, because that call reads the table field off it. The rows themselves are
 * read only as MoveNext runs. Every class here has the same two fields and the same one-line
 * GetEnumerator, and they differ only in which table dictionary they read.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Walks the rows of one table in the table's own order. The table is read as the caller
        /// enumerates, so a walk sees the rows loaded by then.
        /// </summary>
        private static IEnumerator EnumerateTableRows<T>(Dictionary<int, T> table)
        {
            // Adding rows to a Dictionary while it is being enumerated makes the next MoveNext
            // throw InvalidOperationException, so a walk must not overlap with loading into the
            // same table. If table is null, the throw comes on the first MoveNext rather than at
            // the call, because the iterator body is deferred.
            foreach (KeyValuePair<int, T> pair in table)
            {
                // Only the value goes out, typed as object through the non-generic IEnumerator, so
                // callers cast each row back to its record type. For a table of 3 rows, MoveNext
                // returns true three times and false on the fourth call; an empty table gives
                // false on the first call.
                yield return pair.Value;
            }
        }

        // The enumerables that the GetAllConfigDataXEx methods return, one for each table: each
        // holds the loader and the start state that method gives it (-2, not enumerated yet) and
        // walks the rows of that table.
        private sealed class je : IEnumerable
        {
            /// <summary>
            /// GetEnumerator dereferences this field, so a holder whose loader is still null throws
            /// NullReferenceException there, not later during the walk.
            /// </summary>
            public ClientConfigDataLoader fqb;
            public int fqe;

            /// <summary>
            /// Each call makes a fresh iterator, so the same enumerable can be walked more than
            /// once, or by two loops at a time, each keeping its own position.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                // The table field is read at GetEnumerator time. If the loader later points that
                // field at a new dictionary, a walk already begun keeps the old one, while the
                // next GetEnumerator call sees the new one.
                return EnumerateTableRows(fqb.m_ConfigDataGERockyPlanetTemperatureInfoData);
            }
        }

        /// <summary>
        /// Same shape as je: the loader field is dereferenced and its table field read when
        /// GetEnumerator runs.
        /// </summary>
        private sealed class jf : IEnumerable
        {
            public ClientConfigDataLoader fqh;
            public int fqk;

            public IEnumerator GetEnumerator()
            {
                // Enumerators made by a C# iterator throw NotSupportedException on Reset, so
                // walking this table again means calling GetEnumerator again.
                return EnumerateTableRows(fqh.m_ConfigDataGESolarSystemBGMusicInfoData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class jg : IEnumerable
        {
            public ClientConfigDataLoader fqn;
            public int fqq;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fqn.m_ConfigDataGESolarSystemNameInfoData);
            }
        }

        /// <summary>
        /// Nothing is cached between walks: two GetEnumerator calls over a table that grew in
        /// between yield different numbers of rows.
        /// </summary>
        private sealed class jh : IEnumerable
        {
            public ClientConfigDataLoader fqt;
            public int fqw;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fqt.m_ConfigDataGESolarSystemStarGateCountWeightData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class ji : IEnumerable
        {
            public ClientConfigDataLoader fqz;
            public int frc;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fqz.m_ConfigDataGESolarSystemTemplateInfoData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class jj : IEnumerable
        {
            public ClientConfigDataLoader frf;
            public int fri;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(frf.m_ConfigDataGESpectrumDataInfoData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class jk : IEnumerable
        {
            public ClientConfigDataLoader frl;
            public int fro;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(frl.m_ConfigDataGEStarfieldColorBlockTemplateInfoData);
            }
        }

        private sealed class jl : IEnumerable
        {
            public ClientConfigDataLoader frr;
            public int fru;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(frr.m_ConfigDataGEStarGroupNameInfoData);
            }
        }

        private sealed class jm : IEnumerable
        {
            public ClientConfigDataLoader frx;
            public int fsa;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(frx.m_ConfigDataGEStarResInfoData);
            }
        }

        /// <summary>
        /// The rows come out in the dictionary's enumeration order, not sorted by key, just as for
        /// every other holder.
        /// </summary>
        private sealed class jn : IEnumerable
        {
            public ClientConfigDataLoader fsd;
            public int fsg;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fsd.m_ConfigDataGEStringTableData);
            }
        }

        private sealed class jo : IEnumerable
        {
            public ClientConfigDataLoader fsj;
            public int fsn;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fsj.m_ConfigDataGESubSpectrumDataInfoData);
            }
        }

        private sealed class jp : IEnumerable
        {
            public ClientConfigDataLoader fsq;
            public int fst;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fsq.m_ConfigDataGiftCDKeyInfoData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class jq : IEnumerable
        {
            public ClientConfigDataLoader fsw;
            public int fsz;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fsw.m_ConfigDataGiftPackageFeatureInfoData);
            }
        }

        private sealed class jr : IEnumerable
        {
            public ClientConfigDataLoader ftc;
            public int ftf;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(ftc.m_ConfigDataGiftPackageInfoData);
            }
        }

        private sealed class js : IEnumerable
        {
            public ClientConfigDataLoader fti;
            public int ftl;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fti.m_ConfigDataGiftPackageTriggerInfoData);
            }
        }

        private sealed class jt : IEnumerable
        {
            public ClientConfigDataLoader fto;
            public int ftr;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fto.m_ConfigDataGMInfoListData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class ju : IEnumerable
        {
            public ClientConfigDataLoader ftu;
            public int ftx;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(ftu.m_ConfigDataGrandFactionFeatsPoolInfoData);
            }
        }

        private sealed class jv : IEnumerable
        {
            public ClientConfigDataLoader fua;
            public int fud;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fua.m_ConfigDataGrandFactionInfoData);
            }
        }

        private sealed class jw : IEnumerable
        {
            public ClientConfigDataLoader fug;
            public int fuj;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fug.m_ConfigDataGuildActionAdditionRewardInfoData);
            }
        }

        private sealed class jx : IEnumerable
        {
            public ClientConfigDataLoader fum;
            public int fuq;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fum.m_ConfigDataGuildActionAdditionRewardListInfoData);
            }
        }

        /// <summary>
        /// Same pattern as je, with its own pair of fields.
        /// </summary>
        private sealed class jy : IEnumerable
        {
            public ClientConfigDataLoader fut;
            public int fuw;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fut.m_ConfigDataGuildActionInfoData);
            }
        }

        private sealed class jz : IEnumerable
        {
            public ClientConfigDataLoader fuz;
            public int fvc;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fuz.m_ConfigDataGuildAllianceLanguageTypeInfoData);
            }
        }

        private sealed class ka : IEnumerable
        {
            public ClientConfigDataLoader fvf;
            public int fvi;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(fvf.m_ConfigDataGuildBenefitsConfigInfoData);
            }
        }

        /// <summary>
        /// From here on the holders name their fields Owner and State; Owner plays the part of fqb
        /// in je, and State the part of fqe.
        /// </summary>
        private sealed class GuildBuildingInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            /// <summary>
            /// As in je, Owner is read here, so it must be set before the first GetEnumerator call.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildBuildingInfoData);
            }
        }

        private sealed class GuildBuildingLevelDetailInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildBuildingLevelDetailInfoData);
            }
        }

        private sealed class GuildCurrencyLogTypeInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildCurrencyLogTypeInfoData);
            }
        }

        private sealed class GuildEvaluateScoreInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildEvaluateScoreInfoData);
            }
        }

        private sealed class GuildFlagShipOptLogInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildFlagShipOptLogInfoData);
            }
        }

        private sealed class GuildIconBGColorListEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildIconBGColorListData);
            }
        }

        private sealed class GuildIconBGListEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildIconBGListData);
            }
        }

        private sealed class GuildIconPaintingColorListEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildIconPaintingColorListData);
            }
        }

        private sealed class GuildIconPaintingListEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildIconPaintingListData);
            }
        }

        private sealed class GuildJobInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildJobInfoData);
            }
        }

        private sealed class GuildMineralExtraInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildMineralExtraInfoData);
            }
        }

        /// <summary>
        /// Same pattern as GuildBuildingInfoEnumerable, with Owner and State.
        /// </summary>
        private sealed class GuildMiningAreaLevelDetailInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildMiningAreaLevelDetailInfoData);
            }
        }

        private sealed class GuildMomentsSubTypeEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildMomentsSubTypeData);
            }
        }

        private sealed class GuildMomentsTypeInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildMomentsTypeInfoData);
            }
        }

        private sealed class GuildPermissionInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildPermissionInfoData);
            }
        }

        private sealed class GuildProduceCategoryInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildProduceCategoryInfoData);
            }
        }

        /// <summary>
        /// Same pattern as GuildBuildingInfoEnumerable, with Owner and State.
        /// </summary>
        private sealed class GuildProduceTempleteInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildProduceTempleteInfoData);
            }
        }

        private sealed class GuildProduceTypeInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildProduceTypeInfoData);
            }
        }

        private sealed class GuildPropertiesInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildPropertiesInfoData);
            }
        }

        private sealed class GuildSentryTargetTrackingLevelInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildSentryTargetTrackingLevelInfoData);
            }
        }

        private sealed class GuildSentryTrackingSceneQuantityEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                return EnumerateTableRows(Owner.m_ConfigDataGuildSentryTrackingSceneQuantityData);
            }
        }

        /// <summary>
        /// Same pattern as GuildBuildingInfoEnumerable, with Owner and State.
        /// </summary>
        private sealed class GuildTradeItemInfoEnumerable : IEnumerable
        {
            public ClientConfigDataLoader Owner;
            public int State;

            public IEnumerator GetEnumerator()
            {
                // As with every holder, a null table field here surfaces only on the first
                // MoveNext of the returned enumerator.
                return EnumerateTableRows(Owner.m_ConfigDataGuildTradeItemInfoData);
            }
        }
    }
}
