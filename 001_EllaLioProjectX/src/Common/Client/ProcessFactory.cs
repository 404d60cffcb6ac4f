/*
 * Pools LBSpaceProcess objects by concrete type so they can be reused instead of reallocated.
 * Callers get an instance through GetOrCreateProcess<T>, which pops a pooled one of that type or
 * constructs a new one. They hand it back through FreeProcess, which maps the process's reported
 * LBSpaceProcessType to its concrete class, clears it and pushes it onto the matching stack. All
 * pools live in one dictionary on a lazily created shared instance reached through Instance, and
 * ClearProcessPool empties every pool at once.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class ProcessFactory
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        static private ProcessFactory m_instance;

        /// <summary>
        /// One stack per concrete process type, keyed by the generic type argument used when
        /// freeing. A key is added the first time a process of that type is freed, so a missing key
        /// only means nothing of that type has been pooled yet.
        /// </summary>
        private Dictionary<Type, Stack<LBSpaceProcess>> m_processPoolDict;

        /// <summary>
        /// With no access modifier this constructor is private, so Instance is the only way to
        /// obtain a factory.
        /// </summary>
        ProcessFactory()
        {
            this.m_processPoolDict = new Dictionary<Type, Stack<LBSpaceProcess>>();
        }

        /// <summary>
        /// Returns the most recently freed process of type T when one is pooled, otherwise a fresh
        /// new T(). Either way the caller holds the object until it passes it back to FreeProcess.
        /// </summary>
        public T GetOrCreateProcess<T>() where T : LBSpaceProcess, new()
        {
            var wantType = typeof(T);
            if (this.m_processPoolDict.ContainsKey(wantType))
            {
                var poolProcessStack = this.m_processPoolDict[wantType];
                // An empty stack is left in the dictionary and falls through to construction
                // below.
                if (poolProcessStack != null && poolProcessStack.Count > 0)
                {                 
                    var processInstance = poolProcessStack.Pop() as T;
                    if (processInstance != null)
                    {
                        return processInstance;
                    }
                    else
                    {
                        CommonLogHelper.LogImp.DebugLog(false, "[ProcessPool]The process add to pool is not a correct type. real type: {0}, correct type: {1}", typeof(T), processInstance.GetType());
                    }
                }
            }
            // Reached when T has never been pooled or its stack is empty.
            return new T();
        }

        /// <summary>
        /// Chooses the typed overload from the GetProcessType value, so the pool key is the class
        /// listed for that value, not whatever runtime type the object has. Example: a process
        /// reporting BulletFly is cast to LBSpaceProcessBulletFly and stored under that type, where
        /// a later GetOrCreateProcess&lt;LBSpaceProcessBulletFly&gt; call will pop it.
        /// </summary>
        public void FreeProcess(LBSpaceProcess process)
        {
            if(process == null)
            {
                CommonLogHelper.LogImp.DebugLog(false, "[ProcessPool]FreeProcess::The process add to pool is null");
                return;
            }

            // A type value with no case here leaves the switch without pooling the process. If a
            // case's cast does not match, as yields null and the overload logs it and stores
            // nothing.
            switch (process.GetProcessType())
            {
                case LBSpaceProcessType.BulletGunLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessBulletGunLaunch);
                    break;
                case LBSpaceProcessType.MissileLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessMissileLaunch);
                    break;
                case LBSpaceProcessType.LaserLaunch:
                     Instance.FreeProcess(process as LBSpaceProcessLaserLaunch);
                     break;
                case LBSpaceProcessType.DroneFighterLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessDroneFighterLaunch);
                    break;
                case LBSpaceProcessType.DroneDefenderLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessDroneDefenderLaunch);
                    break;
                case LBSpaceProcessType.DroneSniperLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessDroneSniperLaunch);
                    break;
                case LBSpaceProcessType.SuperRailgunLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessSuperRailgunLaunch);
                    break;
                case LBSpaceProcessType.SuperPlasmaLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessSuperPlasmaLaunch);
                    break;
                case LBSpaceProcessType.SuperMissileLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessSuperMissileLaunch);
                    break;
                case LBSpaceProcessType.SuperLaserLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessSuperLaserLaunch);
                    break;
                case LBSpaceProcessType.BulletFly:
                    Instance.FreeProcess(process as LBSpaceProcessBulletFly);
                    break;
                case LBSpaceProcessType.SuperRailgunBulletFly:
                    Instance.FreeProcess(process as LBSpaceProcessSuperRailgunBulletFly);
                    break;
                case LBSpaceProcessType.LaserSingleFire:
                    Instance.FreeProcess(process as LBSpaceProcessLaserSingleFire);
                    break;
                case LBSpaceProcessType.SuperLaserSingleFire:
                    Instance.FreeProcess(process as LBSpaceProcessSuperLaserSingleFire);
                    break;
                case LBSpaceProcessType.EquipAttachBufLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessEquipAttachBufLaunch);
                    break;
                case LBSpaceProcessType.EquipInvisibleLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessEquipInvisibleLaunch);
                    break;
                case LBSpaceProcessType.EquipBlinkLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessEquipBlinkLaunch);
                    break;
                case LBSpaceProcessType.EquipChannelLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessEquipChannelLaunch);
                    break;
                case LBSpaceProcessType.EquipPeriodicDamage:
                    Instance.FreeProcess(process as LBSpaceProcessEquipPeriodicDamageLaunch);
                    break;
                case LBSpaceProcessType.SuperEquipAoeLaunch:
                    Instance.FreeProcess(process as LBSpaceProcessSuperEquipAoeLaunch);
                    break;
            }
        }

        /// <summary>
        /// A null process is logged and dropped. Otherwise ClearProcess runs before the push, so
        /// any instance later returned by GetOrCreateProcess has already been cleared.
        /// </summary>
        protected void FreeProcess<T>(T process) where T : LBSpaceProcess, new()
        {
            if (process == null)
            {
                CommonLogHelper.LogImp.DebugLog(false, "[ProcessPool]FreeProcess<T>::The process add to pool is null, want type: {0}", typeof(T).Name);
                return;
            }

            process.ClearProcess();
            Type wantType = typeof(T);
            if (this.m_processPoolDict.ContainsKey(wantType))
            {
                var poolProcessStack = this.m_processPoolDict[wantType];
                // Stacks are last-in first-out, so the last freed instance is the first handed out
                // again.
                poolProcessStack.Push(process);
            }
            else
            {
                // The first free of a given type creates its stack here.
                var poolProcessStack = new Stack<LBSpaceProcess>();
                this.m_processPoolDict[wantType] = poolProcessStack;
                poolProcessStack.Push(process);
            }
        }

        /// <summary>
        /// Discards every pooled instance and every stack, so later requests construct new objects
        /// until processes are freed again.
        /// </summary>
        public void ClearProcessPool()
        {
            CommonLogHelper.LogImp.DebugLog(false, "[ProcessPool]ProcessPool::ClearProcessPool");
            this.m_processPoolDict.Clear();
        }

        /// <summary>
        /// Creates the factory on the first read and returns that same object on every later read.
        /// </summary>
        static public ProcessFactory Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ProcessFactory();
                    return m_instance;
                }
                return m_instance;
            }
        }
    }
}
