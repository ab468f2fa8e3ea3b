using System.Web;

namespace MVPClassLib.General
{
    /// <summary>
    /// A message for the view to show; the banner page only creates one.
    /// </summary>
    public class Message
    {
    }

    /// <summary>
    /// Keeps values between requests in the ASP.NET session.
    /// </summary>
    public static class StateManager
    {
        public static void SaveState(string key, object value)
        {
            HttpContext.Current.Session[key] = value;
        }

        public static T GetState<T>(string key)
        {
            return (T)HttpContext.Current.Session[key];
        }

        public static bool Exist(string key)
        {
            return HttpContext.Current.Session[key] != null;
        }

        public static void RemoveState(string key)
        {
            HttpContext.Current.Session.Remove(key);
        }
    }

    public static class CurrentUser
    {
        /// <summary>
        /// The signed-in user's id, kept in the session; 0 until one is set.
        /// </summary>
        public static int LoggedInUserId
        {
            get
            {
                if (StateManager.Exist("LoggedInUserId") == false)
                {
                    return 0;
                }
                return StateManager.GetState<int>("LoggedInUserId");
            }
            set
            {
                StateManager.SaveState("LoggedInUserId", value);
            }
        }
    }

    public static class Util
    {
        /// <summary>
        /// The string's number, or 0 when it isn't one.
        /// </summary>
        public static int String2Int(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// The string's truth value, or false when it isn't one.
        /// </summary>
        public static bool String2Bool(string value)
        {
            bool result;
            bool.TryParse(value, out result);
            return result;
        }
    }
}
