/*
 * Defines a small machine whose states record each Enter; state A asks for a switch to C from
 * inside its own Leave. Switching from A to B must finish entering B before that nested request
 * runs, so the entries read A, B, C and the machine ends in C.
 */
using System.Collections.Generic;
using syraRio.Utils.StateMachine;
using Xunit;

namespace syraRio.Tests
{
    public class StateMachineTests
    {
        class Machine : AbstractStateMachine<Machine>
        {
            public readonly List<string> Entered = new List<string>();
        }

        /// <summary>
        /// StateID gives the key that SwitchToState looks the state up by, so the class name need
        /// not match.
        /// </summary>
        [StateID("A")]
        class LeavesToC : BaseState<Machine>
        {
            public override void Enter(Machine m) { m.Entered.Add("A"); }
            public override void Leave(Machine m) { m.SwitchToState("C"); }
        }

        [StateID("B")]
        class B : BaseState<Machine>
        {
            public override void Enter(Machine m) { m.Entered.Add("B"); }
        }

        [StateID("C")]
        class C : BaseState<Machine>
        {
            public override void Enter(Machine m) { m.Entered.Add("C"); }
        }

        [Fact]
        public void ASwitchRequestedInLeaveRunsAfterTheTargetIsEntered()
        {
            var m = new Machine();
            m.RegisterState(new LeavesToC());
            m.RegisterState(new B());
            m.RegisterState(new C());
            m.SwitchToState("A");
            m.SwitchToState("B");

            Assert.Equal(new[] { "A", "B", "C" }, m.Entered);
            Assert.Equal("C", m.CurrentState.ID);
        }
    }
}
