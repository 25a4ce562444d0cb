/*
 * Holds one player's match result values (nation flag, title, name, and the dp, exp and gp
 * counters with their Plus deltas). SetStr turns each counter into a display string, plain for the
 * counters and with a leading plus sign for the deltas. After any number changes, call SetStr
 * again, since nothing else refreshes the strings.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
[Serializable]
public class VSResultInfo
{
    public int nation;
    public Texture2D nationFlag;
    public string title;
    public string name;
    public int dp;
    public int dpPlus;
    public int exp;
    public int expPlus;
    public int gp;
    public int gpPlus;
    public string dpStr;
    public string dpPlusStr;
    public string expStr;
    public string expPlusStr;
    public string gpStr;
    public string gpPlusStr;

    public virtual void SetStr()
    {
        this.dpStr = RuntimeServices.op_Addition(string.Empty, this.dp);
        this.expStr = RuntimeServices.op_Addition(string.Empty, this.exp);
        this.gpStr = RuntimeServices.op_Addition(string.Empty, this.gp);
        this.dpPlusStr = RuntimeServices.op_Addition("+", this.dpPlus);
        this.expPlusStr = RuntimeServices.op_Addition("+", this.expPlus);
        this.gpPlusStr = RuntimeServices.op_Addition("+", this.gpPlus);
    }
}
