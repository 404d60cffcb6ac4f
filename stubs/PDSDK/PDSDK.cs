// Stand-in for the PD platform SDK (sign-in, billing, share, push, web views, permissions). No
// platform service is reached: init succeeds, sign-in signs in the desktop's local account, the store lists
// the goods registered for the game (StoreGoods.json beside this file), a payment answers unpaid (PayAnswer, which only a test sets otherwise), a share is kept
// (Shares) and answered as shared; local pushes, web view requests and game events are logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

public class PDSDK
{
    static PDSDK s_instance;

    public static PDSDK Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new PDSDK();
            }
            return s_instance;
        }
        set { s_instance = value; }
    }

    /// <summary>The goods the store sent with the last product list (a JSON array).</summary>
    public static JsonData goodlistjson;

    public static bool IsLogin { get; private set; }

    public static Action m_eventDoQuestionSucceed;
    public static Action m_eventDoQuestionFailed;

    public bool isInit { get; private set; }

    /// <summary>The answer a payment gets: false (unpaid) unless a test sets it.</summary>
    public bool PayAnswer { get; set; }

    public List<string> m_LoginResult = new List<string>();
    public string m_promotingPayGoodsRegisterId = string.Empty;
    public Dictionary<string, JsonData> noticeCenterStateInfoDic = new Dictionary<string, JsonData>();
    public Dictionary<string, DateTime> nextNoticeCenterStateTimeDic = new Dictionary<string, DateTime>();

    public Action<bool> m_eventInitCallback;
    public Action<bool> m_eventLoginCallback;
    public Action<bool> m_eventLogoutCallback;
    public Action<bool> m_eventOnPayCallback;
    public Action m_eventOnPayCancel;
    public Action<bool> m_eventOnGetProductsList;
    public Action<string> m_eventOnSDKPromotingPaySuccess;
    public Action m_eventOnAllowBuySubscription;

    public event Action eventSwitchUserSuccessCallback;
    public event Action EventOnNoticeCenterStateSuccess;
    public event Action EventOnNoticeCenterStateFailed;
    public event Action EventOnInfoWebViewSuccess;
    public event Action<bool> EventOnDoShareCallBack;
    public event Action EventOnDoShareCancel;

    readonly HashSet<string> m_grantedPermissions = new HashSet<string>();
    string m_pushToken = string.Empty;
    string m_ecid = string.Empty;
    string m_channelId = string.Empty;

    public void Init()
    {
        isInit = true;
        Raise(m_eventInitCallback, true);
    }

    /// <summary>
    /// Signs in the desktop's local account (the system user): the result is the sign-in data (the
    /// account, which the login agent takes as the platform user id), opcode, channel and custom params.
    /// </summary>
    public void Login(string appName)
    {
        var account = Environment.UserName;
        Debug.Log("PDSDK.Login " + appName + ": local account " + account);
        m_LoginResult.Clear();
        m_LoginResult.AddRange(new[] { account, "login", m_channelId, string.Empty });
        IsLogin = true;
        Raise(m_eventLoginCallback, true);
    }

    public void Logout(string appName)
    {
        m_LoginResult.Clear();
        IsLogin = false;
        Raise(m_eventLogoutCallback, true);
    }

    public void userCenter()
    {
        Debug.Log("PDSDK.userCenter: no platform user center here");
    }

    public void exit()
    {
        Debug.Log("PDSDK.exit");
    }

    public void StartGame(string startGameJson)
    {
        Debug.Log("PDSDK.StartGame " + startGameJson);
    }

    public void doSetExtData(string json, string type)
    {
        Debug.Log("PDSDK.doSetExtData " + type + ": " + json);
    }

    public string GetDeviceID()
    {
        return "device-" + Environment.MachineName.GetHashCode().ToString("x8", CultureInfo.InvariantCulture);
    }

    public string getECID()
    {
        return m_ecid;
    }

    public string getChannelID()
    {
        return m_channelId;
    }

    public string getSysLangue()
    {
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
    }

    public void setSDKLangue(string langue)
    {
        Debug.Log("PDSDK.setSDKLangue " + langue);
    }

    public string GetPustToken()
    {
        return m_pushToken;
    }

    public void doAddLocalPush(string title, string content, string date, string hour, string minute)
    {
        Debug.Log(string.Format("PDSDK local push {0} {1}:{2} {3}: {4}", date, hour, minute, title, content));
    }

    public void printGameEventLog(string eventID, string log)
    {
        Debug.Log("PDSDK event " + eventID + ": " + log);
    }

    public bool checkPermission(string permission, string reason)
    {
        return m_grantedPermissions.Contains(permission);
    }

    /// <summary>There is no permission prompt here: the permission is granted.</summary>
    public bool requestPermission(string permission, string reason)
    {
        m_grantedPermissions.Add(permission);
        return true;
    }

    public void callWebView(string url, int fullScreen, int orientation, string type, string param)
    {
        Debug.Log("PDSDK.callWebView " + type + ": no web view here");
    }

    public void doOpenRequestReview()
    {
        Debug.Log("PDSDK.doOpenRequestReview: no store review here");
    }

    /// <summary>The notice center has no notices: the state answers with none.</summary>
    public void noticeCenterState(int type, string noticeId)
    {
        noticeCenterStateInfoDic.Remove(noticeId);
        nextNoticeCenterStateTimeDic.Remove(noticeId);
        EventOnNoticeCenterStateSuccess?.Invoke();
    }

    /// <summary>The shares asked for (their JSON), in order.</summary>
    public readonly List<string> Shares = new List<string>();

    /// <summary>The share is kept here (no platform is reached) and answered as shared.</summary>
    public void doshare(string shareJson)
    {
        Shares.Add(shareJson);
        Debug.Log("PDSDK.doshare " + shareJson);
        EventOnDoShareCallBack?.Invoke(true);
    }

    /// <summary>
    /// The goods registered for the game in the platform's store (StoreGoods.json: goods ids
    /// "type_configId", register ids, names and prices), as the store sends its product list.
    /// </summary>
    public void GetProductsList()
    {
        var path = System.IO.Path.Combine(AppContext.BaseDirectory, "StoreGoods.json");
        goodlistjson = JsonMapper.ToObject(System.IO.File.ReadAllText(path));
        Debug.Log("PDSDK.GetProductsList: " + goodlistjson.Count + " goods");
        Raise(m_eventOnGetProductsList, true);
    }

    public void DoPay(string goodsName, int count, string goodsId, string registerId, double price, string orderId, string desc)
    {
        Debug.Log(string.Format("PDSDK.DoPay {0} x{1} order {2}: {3}", goodsId, count, orderId, PayAnswer ? "paid" : "unpaid"));
        Raise(m_eventOnPayCallback, PayAnswer);
    }

    public void DoPromotingPay(string goodsName, int count, string goodsId, string registerId, double price, string orderId, string desc)
    {
        DoPay(goodsName, count, goodsId, registerId, price, orderId, desc);
        if (PayAnswer && m_eventOnSDKPromotingPaySuccess != null)
        {
            m_eventOnSDKPromotingPaySuccess(registerId);
        }
    }

    static void Raise(Action<bool> callback, bool value)
    {
        if (callback != null)
        {
            callback(value);
        }
    }
}
