/*
 * Holds one parsed API reply: an integer id, an integer time offset, a JSON array of fragments and
 * a command string. Each value is read and written through its own accessor, with no checks.
 */
namespace Api
{
    class ApiResponse
    {
        private int id;
        private int timeoff;
        /// <summary>
        /// Holds whatever JArray was last passed to SetFragments, and is null until then.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray fragments;
        private string cmd;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int GetTimeOffset()
        {
            return timeoff;
        }

        public void SetTimeOffset(int value)
        {
            timeoff = value;
        }

        public Newtonsoft.Json.Linq.JArray GetFragments()
        {
            return fragments;
        }

        public void SetFragments(Newtonsoft.Json.Linq.JArray value)
        {
            fragments = value;
        }

        public string GetCommand()
        {
            return cmd;
        }

        public void SetCommand(string value)
        {
            cmd = value;
        }
    }
}
