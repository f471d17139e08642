using System;
namespace syraRio.Interfaces
{
    /// <summary>
    /// Something that can send data.
    /// </summary>
    public interface IBidirectionalCommunication<TArgs> where TArgs : EventArgs
    {
        /// <summary>
        /// Matches the EventHandler signature, so it can subscribe to another DataPosted directly.
        /// </summary>
        void ReceiveData(object sender, TArgs args);
        event EventHandler<TArgs> DataPosted;
    }
}
