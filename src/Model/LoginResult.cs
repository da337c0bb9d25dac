/*
 * Carries a login's outcome: a session on success, or an error message on failure.
 */
using System;

namespace WeighbridgeModule.Model
{
    class LoginResult
    {
        private string m_errorMessage;
        public LoginResult(Session session)
        {
            this.Session = session;
            this.m_errorMessage = null;
        }
        public LoginResult(string error)
        {
            this.Session = null;
            this.m_errorMessage = error;
        }

        /// <summary>
        /// Success depends only on a non-null session; setting ErrorMessage does not change it.
        /// </summary>
        public Boolean Succ { get { return Session != null; } }
        public string ErrorMessage { get { return m_errorMessage; } set { m_errorMessage= value; } }

        internal Session Session { get; private set; }
    }
}
