/*
 * Attribute that gives a state class its ID; it may appear once per class and is not inherited.
 */
using System;

namespace syraRio.Utils.StateMachine
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class StateIDAttribute : Attribute
    {
        public object ID { get; private set; }

        public StateIDAttribute(object id)
        {
            this.ID = id;
        }
    }
}
