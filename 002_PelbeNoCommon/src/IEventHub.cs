/*
 * Declares an event hub keyed by argument type: publish a reference-type object, subscribe or
 * unsubscribe an Action handler, choose either by a bool, or clear all subscriptions.
 */
using System;

namespace PelbeNo.Common;

public interface IEventHub
{
    void Publish<TEventArgs>(TEventArgs args) where TEventArgs : class;
    void Subscribe<TEventArgs>(Action<TEventArgs> action) where TEventArgs : class;
    void Unsubscribe<TEventArgs>(Action<TEventArgs> action) where TEventArgs : class;
    void ChangeSubscription<TEventArgs>(Action<TEventArgs> action, bool subscribe) where TEventArgs : class;
    void ClearSubscriptions();
}
