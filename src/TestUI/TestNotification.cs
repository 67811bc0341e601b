/*
 * Defines one public string constant whose value matches its own name.
 */
namespace TestUI
{
    public class TestNotification
    {
        /// <summary>
        /// As a const, its value is compiled into referencing assemblies.
        /// </summary>
        public const string CopyUserId = "CopyUserId";
    }
}
