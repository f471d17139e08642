/*
 * Default state with empty Enter and Leave, whose ID comes from the StateID attribute on its
 * concrete type.
 */
namespace syraRio.Utils.StateMachine
{
    [StateID(null)]
    public class BaseState<M> : IState<M> where M : IStateMachine<M>
    {
        public virtual object ID
        {
            get
            {
                // A subclass needs its own attribute: inherited ones are ignored, and an empty
                // array throws here.
                var id_attributes = GetType().GetCustomAttributes(typeof(StateIDAttribute), false);
                return (id_attributes[0] as StateIDAttribute).ID;
            }
        }

        public virtual void Enter(M machine)
        {
        }

        public virtual void Leave(M machine)
        {
        }
    }
}
