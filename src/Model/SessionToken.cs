using System;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// Class SessionToken.
    /// </summary>
    [Serializable]
    class SessionToken
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionToken"/> class.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <param name="user">The user.</param>
        public SessionToken(string guid, User user)
        {
            // Both values are fixed here; the setters are private, so a token never changes after
            // construction.
            Guid = guid;
            User = user;
        }

        /// <summary>
        /// Gets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public string Guid
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <value>The user.</value>
        internal User User
        {
            get
            {
                return m_user;
            }

            private set
            {
                m_user = value;
            }
        }

        /// <summary>
        /// As a field of a [Serializable] type, its User type must also be serializable when the
        /// token is binary-serialized.
        /// </summary>
        private User m_user;
    }
}
