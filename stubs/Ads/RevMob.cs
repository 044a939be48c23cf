// Stand-in for the RevMob ad SDK (ad stand-in: the session starts a frame later by SendMessage("SessionIsStarted") to the named listener object; banners only log).
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
    void SessionIsStarted();
}

public class RevMob
{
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
    private readonly List<string> listeners = new List<string>();
    private readonly List<int> frames = new List<int>();

    internal static void Request(string gameObjectName)
    {
        if (!instance)
        {
            GameObject go = new GameObject("RevMobSession");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<RevMobSession>();
        }
        instance.listeners.Add(gameObjectName);
        instance.frames.Add(Time.frameCount);
    }

    void Update()
    {
        for (int i = 0; i < listeners.Count; i++)
        {
            if (frames[i] >= Time.frameCount)
                continue;
            string name = listeners[i];
            listeners.RemoveAt(i);
            frames.RemoveAt(i);
            i--;
            GameObject listener = GameObject.Find(name);
            if (listener)
                listener.SendMessage("SessionIsStarted");
        }
    }
}
