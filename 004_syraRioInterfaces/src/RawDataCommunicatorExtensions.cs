using System;
namespace syraRio.Interfaces
{
    /// <summary>
    /// Small helper class to make it easier to handle raw binary communications.
    /// </summary>
    public static class RawDataCommunicatorExtensions
    {
        /// <summary>
        /// Bind two communication objects together so that they pass data each other's way.
        /// </summary>
        /// <param name="self">One end of a raw data communication channel.</param>
        /// <param name="other">The other end of the channel.</param>
        public static void Bind<T>(this IBidirectionalCommunication<T> self, IBidirectionalCommunication<T> other) where T : EventArgs
        {
            // Each end's outgoing data becomes the other's input. Calling Bind twice on the same
            // pair subscribes twice, so every post is delivered twice.
            self.DataPosted += other.ReceiveData;
            other.DataPosted += self.ReceiveData;
        }

        /// <summary>
        /// Unbind two communication objects that communicate with each other.
        /// </summary>
        /// <param name="self">One end of a raw data communication channel.</param>
        /// <param name="other">The other end.</param>
        public static void Unbind<T>(this IBidirectionalCommunication<T> self, IBidirectionalCommunication<T> other) where T : EventArgs
        {
            // Removing a handler that was never added does nothing, so unbinding an unbound pair
            // is harmless. Each Unbind removes only one subscription per direction, matching one
            // Bind.
            self.DataPosted -= other.ReceiveData;
            other.DataPosted -= self.ReceiveData;
        }
    }
}
