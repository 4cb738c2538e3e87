// Stand-in for the TapDB analytics service: each call is recorded (Calls) and logged; nothing is
// sent anywhere.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum TGTUserType
{
    TGTTypeRegistered,
}

public enum TGTUserSex
{
    TGTSexMale,
}

public static class TapDB
{
    public static readonly List<string> Calls = new List<string>();

    private static void Record(string call, params object[] args)
    {
        string line = call + "(" + string.Join(", ", args.Select(a => a is IDictionary<string, object> d
            ? "{" + string.Join(", ", d.Select(p => p.Key + ": " + p.Value)) + "}"
            : a)) + ")";
        Calls.Add(line);
        Engine.Log("tapdb: " + line);
    }

    public static void onStart(string appId, string channel, string version, bool requestPermission)
    {
        Record("onStart", appId, channel, version, requestPermission);
    }

    public static void onStop()
    {
        Record("onStop");
    }

    public static void setUser(string userId, TGTUserType userType, TGTUserSex userSex, int userAge, string userName)
    {
        Record("setUser", userId, userType, userSex, userAge, userName);
    }

    public static void setServer(string server)
    {
        Record("setServer", server);
    }

    public static void onChargeRequest(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        Record("onChargeRequest", orderId, product, amount, currencyType, virtualCurrencyAmount, payment);
    }

    public static void onChargeSuccess(string orderId)
    {
        Record("onChargeSuccess", orderId);
    }

    public static void onChargeFail(string orderId, string reason)
    {
        Record("onChargeFail", orderId, reason);
    }

    public static void onChargeOnlySuccess(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        Record("onChargeOnlySuccess", orderId, product, amount, currencyType, virtualCurrencyAmount, payment);
    }

    public static void onEvent(string eventName, Dictionary<string, object> properties)
    {
        Record("onEvent", eventName, properties);
    }
}
