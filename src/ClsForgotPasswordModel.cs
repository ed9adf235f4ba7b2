/*
 * Holds five private values behind plain get/set properties with no checks, so unset strings read
 * as null and the int reads as 0.
 */
namespace FATCA_Return
{
    class ClsForgotPasswordModel
    {
        string loginid;
        string username;
        int intQuestionid;
        string givenanswer;
        string message;
        public string loginId
        {
            get
            {
                return loginid;
            }

            set
            {
                loginid = value;
            }
        }

        public string UserName
        {
            get
            {
                return username;
            }

            set
            {
                username = value;
            }
        }

        /// <summary>
        /// Backed by an int field, so a value that was never set reads as 0, not null.
        /// </summary>
        public int PropPubIntQuestionId
        {
            get
            {
                return intQuestionid;
            }

            set
            {
                intQuestionid = value;
            }
        }

        public string PropPubStrAnswer
        {
            get
            {
                return givenanswer;
            }

            set
            {
                givenanswer = value;
            }
        }

        /// <summary>
        /// The setter stores the value as given, and nothing in this class fills or clears the
        /// message.
        /// </summary>
        public string PropPubStrMessage
        {
            get
            {
                return message;
            }

            set
            {
                message = value;
            }
        }
    }
}
