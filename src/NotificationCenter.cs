using System;
using System.Collections.Generic;

/// <summary>
/// The scene's message hub: services such as ads and the store post by name, and observers get
/// every notification of that name (from the given sender only, when they name one).
/// </summary>
public class NotificationCenter : SceneSingleton<NotificationCenter>
{
    private class Observer
    {
        public Action<Notification> handler;
        public string name;
        public object sender;
    }

    private List<Observer> _observers = new List<Observer>();

    public void AddObserver(Action<Notification> handler, string name, object sender = null)
    {
        Observer observer = new Observer();
        observer.handler = handler;
        observer.name = name;
        observer.sender = sender;
        _observers.Add(observer);
    }

    public void RemoveObserver(Action<Notification> handler)
    {
        _observers.RemoveAll(o => o.handler == handler);
    }

    public void PostNotification(string name, object sender = null, Dictionary<string, object> userInfo = null)
    {
        Notification notification = new Notification(name, sender, userInfo);
        // A copy, since handlers may remove themselves while the post runs.
        foreach (Observer observer in _observers.ToArray())
        {
            if (observer.name == name && (observer.sender == null || observer.sender == sender))
                observer.handler(notification);
        }
    }
}
