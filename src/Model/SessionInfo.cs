using SQLite;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// Class SessionInfo.
    /// </summary>
    class SessionInfo
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [System.ComponentModel.DataAnnotations.Key]
        [PrimaryKey]
        public string Key { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }
    }
}
