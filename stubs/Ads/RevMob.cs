// Stand-in for the RevMob ad SDK (ad stand-in: the session starts a frame later by SendMessage("SessionIsStarted") to the named listener object; banners only log).
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
    void SessionIsStarted();
}

public class RevMob
{
    /// <summary>
    /// appIds is ignored here, while the real SDK starts its session with the id for the running
    /// platform.
    /// </summary>
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        RevMobSession.Request(gameObjectName);
        return new RevMob();
    }

    public RevMobBanner CreateBanner(float x, float y, float width, float height)
    {
        return new RevMobBanner(x, y, width, height);
    }
}

public class RevMobBanner
{
    private readonly string place;

    internal RevMobBanner(float x, float y, float width, float height)
    {
        place = x + ", " + y + " size " + width + " x " + height;
    }

    public void Show()
    {
        Debug.Log("RevMob: showing banner at " + place);
    }

    public void Hide()
    {
        Debug.Log("RevMob: banner hidden");
    }

    public void Release()
    {
        Debug.Log("RevMob: banner released");
    }
}

internal class RevMobSession : MonoBehaviour
{
    private static RevMobSession instance;
    // Listener object names with the frame each session was requested in.
    private readonly List<(string name, int frame)> pending = new List<(string name, int frame)>();

    internal static void Request(string gameObjectName)
    {
        if (!instance)
        {
            GameObject go = new GameObject("RevMobSession");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<RevMobSession>();
        }
        instance.pending.Add((gameObjectName, Time.frameCount));
    }

    void Update()
    {
        for (int i = 0; i < pending.Count; i++)
        {
            if (pending[i].frame >= Time.frameCount)
                continue;
            string name = pending[i].name;
            pending.RemoveAt(i--);
            GameObject listener = GameObject.Find(name);
            if (listener)
                listener.SendMessage("SessionIsStarted");
        }
    }
}
