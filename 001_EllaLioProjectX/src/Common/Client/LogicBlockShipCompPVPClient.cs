/*
 * Applies PVP crime state changes on the client and notifies listeners. Each Sync method first
 * calls the matching base method to reset or time out the just-crime or criminal-hunter state, or
 * to change the criminal level. It then raises its own event with the same argument. Subscribing
 * is optional; without listeners, only the state change happens.
 */
using System;

namespace EllaLio.ProjectX.Common.Client;

public class LogicBlockShipCompPVPClient : LogicBlockShipCompPVPBase
{
    public void SyncResetJustCrime(DateTime endTime)
    {
        ResetJustCrime(endTime);
        if (this.EventOnResetJustCrime != null)
        {
            this.EventOnResetJustCrime(endTime);
        }
    }

    public void SyncResetCriminalHunter(DateTime endTime)
    {
        ResetCriminalHunter(endTime);
        if (this.EventOnResetCriminalHunter != null)
        {
            this.EventOnResetCriminalHunter(endTime);
        }
    }

    /// <summary>
    /// incValue is passed to ModifyCriminalLevel as given, and the event reports this change rather
    /// than the resulting level.
    /// </summary>
    public void SyncIncCriminalLevel(float incValue)
    {
        ModifyCriminalLevel(incValue);
        if (this.EventOnIncCriminalLevel != null)
        {
            this.EventOnIncCriminalLevel(incValue);
        }
    }

    /// <summary>
    /// Timeout events carry no data; subscribers are notified only after the cleanup has run.
    /// </summary>
    public void SyncJustCrimeTimeOut()
    {
        CleanupJustCrime();
        if (this.EventOnJustCrimeTimeOut != null)
        {
            this.EventOnJustCrimeTimeOut();
        }
    }

    public void SyncCriminalHunterTimeOut()
    {
        CleanupCriminalHunter();
        if (this.EventOnCriminalHunterTimeOut != null)
        {
            this.EventOnCriminalHunterTimeOut();
        }
    }

    public event Action<DateTime> EventOnResetJustCrime;

    public event Action<DateTime> EventOnResetCriminalHunter;

    public event Action<float> EventOnIncCriminalLevel;

    public event Action EventOnJustCrimeTimeOut;

    public event Action EventOnCriminalHunterTimeOut;
}
