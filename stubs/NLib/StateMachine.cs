// Stand-in for the maker's NLib: StateMachine and StateMachineCase, cases by int with begin/update/end.
using System.Collections.Generic;

namespace NLib
{
    public class StateMachine
    {
        private readonly Dictionary<int, StateMachineCase> m_cases = new Dictionary<int, StateMachineCase>();

        /// <summary>-1 before the first setCase.</summary>
        public int curType { get; private set; } = -1;
        private StateMachineCase m_curCase;

        public void initialize()
        {
            m_cases.Clear();
            curType = -1;
            m_curCase = null;
        }

        public void addCase(int type, StateMachineCase stateCase)
        {
            m_cases[type] = stateCase;
        }

        /// <summary>Ends the current case, then begins the new one with the arguments.</summary>
        public void setCase(int type, params object[] args)
        {
            if (m_curCase != null)
                m_curCase.end();

            curType = type;
            m_curCase = m_cases[type];
            m_curCase.begin(args);
        }

        public void update()
        {
            if (m_curCase != null)
                m_curCase.update();
        }
    }

    public class StateMachineCase
    {
        protected StateMachine m_stateMachine;

        public StateMachineCase(StateMachine stateMachine)
        {
            m_stateMachine = stateMachine;
        }

        public virtual void begin(params object[] args)
        {
        }

        public virtual void update()
        {
        }

        public virtual void end()
        {
        }

        protected void setCase(int type, params object[] args)
        {
            m_stateMachine.setCase(type, args);
        }
    }
}
