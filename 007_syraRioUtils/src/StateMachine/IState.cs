/*
 * State contract: an identifier, plus Enter and Leave hooks that receive the machine.
 */
namespace syraRio.Utils.StateMachine
{
    public interface IState<M> where M : IStateMachine<M>
    {
        object ID { get; }

        void Enter(M machine);
        void Leave(M machine);
    }
}
