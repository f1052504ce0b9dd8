using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A page jump: from OriPage to GoalPage.
/// </summary>
public class PageLog
{
    public int type;
    public string OriPage;
    public string GoalPage;
    public string remark;

    public override string ToString()
    {
        return "page type=" + type + " " + OriPage + " -> " + GoalPage + (string.IsNullOrEmpty(remark) ? "" : " (" + remark + ")");
    }
}

/// <summary>
/// A charge that was paid.
/// </summary>
public class ChargeLog
{
    public int chargeId;

    public ChargeLog(int chargeId)
    {
        this.chargeId = chargeId;
    }

    public override string ToString()
    {
        return "charge chargeId=" + chargeId;
    }
}

/// <summary>
/// Records the game's analytics; they wait in LogPageManager until it is flushed.
/// </summary>
public class Logment
{
    public static readonly Logment self = new Logment();

    public void setPageGoto(PageLog pageLog)
    {
        Debug.Log("[page log] " + pageLog);
        LogPageManager.Instance.records.Add(pageLog.ToString());
    }

    public void setCharge(ChargeLog chargeLog)
    {
        Debug.Log("[charge log] " + chargeLog);
        LogPageManager.Instance.records.Add(chargeLog.ToString());
    }
}

public class LogPageManager
{
    public static readonly LogPageManager Instance = new LogPageManager();
    public readonly List<string> records = new List<string>();

    /// <summary>
    /// Sends the waiting records to the log server.
    /// </summary>
    public void Flush()
    {
        foreach (string record in records)
        {
            LogServer.Receive(record);
        }
        records.Clear();
    }
}

public class StepLoggerManager
{
    public static readonly StepLoggerManager Instance = new StepLoggerManager();

    public void SendStep(int step)
    {
        LogServer.Receive("step " + step);
    }
}
