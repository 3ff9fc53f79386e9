/*
 * Wraps the Mixpanel SDK in static calls that identify the user, set profile properties and record
 * events and charges. Every property value goes through ToString before it is stored, so a null
 * value throws a NullReferenceException. Each call builds a fresh mixpanel.Value that holds only
 * the keys it is given.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AnalyticsTracker
{
    public static void CheckInUser(string UserID)
    {
        mixpanel.Mixpanel.Identify(UserID);
    }

    public static void SetUserName(string name)
    {
        mixpanel.Mixpanel.people.Name = name;
    }

    public static void RegisterUserInfo(KeyValuePair<string, object> entry)
    {
        mixpanel.Value v = new mixpanel.Value();
        v[entry.Key] = entry.Value.ToString();
        // Set overwrites the profile property on every call; the Once overloads below use SetOnce,
        // which keeps the first value stored.
        mixpanel.Mixpanel.people.Set(v);
    }

    public static void RegisterUserInfo(string key, object value)
    {
        mixpanel.Value v = new mixpanel.Value();
        v[key] = value.ToString();
        mixpanel.Mixpanel.people.Set(v);
    }

    public static void RegisterUserInfoOnce(KeyValuePair<string, object> entry)
    {
        mixpanel.Value v = new mixpanel.Value();
        v[entry.Key] = entry.Value.ToString();
        mixpanel.Mixpanel.people.SetOnce(v);
    }

    public static void RegisterUserInfoOnce(string key, object value)
    {
        mixpanel.Value v = new mixpanel.Value();
        v[key] = value.ToString();
        mixpanel.Mixpanel.people.SetOnce(v);
    }

    /// <summary>
    /// Copies every dictionary entry into one event's properties as strings; an empty dictionary
    /// sends the event with no properties.
    /// </summary>
    public static void TrackEvent(string eventName, Dictionary<string, object> hash)
    {
        mixpanel.Value v = new mixpanel.Value();
        foreach (KeyValuePair<string, object> entry in hash) {
            v[entry.Key] = entry.Value.ToString();
        }

        mixpanel.Mixpanel.Track(eventName, v);
    }

    public static void TrackEvent(string eventName, KeyValuePair<string, object> pair)
    {
        mixpanel.Value v = new mixpanel.Value();
        v[pair.Key] = pair.Value.ToString();
        mixpanel.Mixpanel.Track(eventName, v);
    }

    public static void TrackEvent(string eventName)
    {
        mixpanel.Mixpanel.Track(eventName);
    }

    public static void TrackRevenue(double amount)
    {
        // Records a charge on the current people profile; the overload below attaches one extra
        // string property to that charge.
        mixpanel.Mixpanel.people.TrackCharge(amount);
    }
    public static void TrackRevenue(double amount, KeyValuePair<string, object> pair)
    {
        mixpanel.Value v = new mixpanel.Value();
        v[pair.Key] = pair.Value.ToString();
        mixpanel.Mixpanel.people.TrackCharge(amount, v);
    }
}
