using System.Collections.Generic;

namespace VelmeVik
{
    /// <summary>
    /// Represents a list of RestoreHeader objects.
    /// </summary>
    public class RestoreHeaders : List<RestoreHeader>
    {
        /// <summary>
        /// Initializes a new instance of the RestoreHeaders class.
        /// </summary>
        public RestoreHeaders()
            : base()
        {
        }
    }
}
