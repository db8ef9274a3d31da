/*
 * Carries the conflicting subscriptions view model, which can only be set here. No message is
 * passed to the base Exception, so Message holds its default text.
 */
using System;
using BaseRazorClassLibrary.Interfaces;
using BaseRazorClassLibrary.ViewModels.Subscriptions;

namespace BaseRazorClassLibrary.Exceptions
{
    public class SubscriptionConflictException : Exception
    {
        public ConflictingSubscriptionsViewModel ConflictingSubscriptions { get; private set; }

        public SubscriptionConflictException(ConflictingSubscriptionsViewModel conflicting)
        {
            ConflictingSubscriptions = conflicting;
        }
    }     
}
