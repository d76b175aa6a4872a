// Stand-in for the maker's NLib: StateFunction and StateFunctionCase, a state machine whose cases are delegates.
using System;
using System.Collections.Generic;

namespace NLib
{
    public class StateFunctionCase
    {
        public Action<object[]> begin;
        public Action update;
        public Action end;
    }

    public class StateFunction
    {
        private readonly Dictionary<int, StateFunctionCase> m_cases = new Dictionary<int, StateFunctionCase>();
        private StateFunctionCase m_curCase;

        /// <summary>-1 before the first setCase.</summary>
        public int curType { get; private set; } = -1;

        public void initialize()
        {
            m_cases.Clear();
            m_curCase = null;
            curType = -1;
        }

        public void addCase(int type, StateFunctionCase stateCase)
        {
            m_cases[type] = stateCase;
        }

        /// <summary>Ends the current case, then begins the new one with the arguments.</summary>
        public void setCase(int type, params object[] args)
        {
            if (m_curCase != null && m_curCase.end != null)
                m_curCase.end();

            curType = type;
            m_curCase = m_cases[type];
            if (m_curCase.begin != null)
                m_curCase.begin(args);
        }

        public void update()
        {
            if (m_curCase != null && m_curCase.update != null)
                m_curCase.update();
        }
    }
}
