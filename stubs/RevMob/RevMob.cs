// Stand-in for the RevMob ad SDK (an ad service, not rebuilt): the session starts a frame after
// Start and is reported to the IRevMobListener on the named object; banners print when shown and
// hidden, and a shown banner is reported as displayed.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
    void SessionIsStarted();

    void AdDisplayed(string revMobAdType);
}

public class RevMob
{
    public static class ADTYPE
    {
        public const string BANNER = "Banner";
    }

    readonly string listenerName;

    RevMob(string listenerName) { this.listenerName = listenerName; }

    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        var session = new RevMob(gameObjectName);
        Engine.Later(() => { IRevMobListener l = session.Listener(); if (l != null) l.SessionIsStarted(); });
        return session;
    }

    internal IRevMobListener Listener()
    {
        GameObject listener = GameObject.Find(listenerName);
        return listener == null ? null : listener.GetComponent<IRevMobListener>();
    }

    public RevMobBanner CreateBanner() { return new RevMobBanner(this); }
}

public class RevMobBanner
{
    readonly RevMob session;
    bool released;

    internal RevMobBanner(RevMob session) { this.session = session; }

    public void Show()
    {
        if (released) return;
        Console.WriteLine("[RevMob] banner shown");
        IRevMobListener l = session.Listener();
        if (l != null) l.AdDisplayed(RevMob.ADTYPE.BANNER);
    }

    public void Hide()
    {
        if (!released) Console.WriteLine("[RevMob] banner hidden");
    }

    public void Release() { released = true; }
}
