/*
 * Byte codes for update kinds, numbered 1 to 6. All six values differ, so the code alone
 * identifies the kind.
 */
namespace _KW_
{
    /// <summary>
    /// Update Kind
    /// </summary>
    public class NET_UPDATE_KIND
    {
        public const byte KW_UPDATE_RANDOM_MSG      = 1;
        public const byte KW_UPDATE_RANDOM_CHAT     = 2;
        public const byte KW_UPDATE_REGION_CHAT     = 3;
        public const byte KW_UPDATE_REGION_VIP      = 4;

        public const byte KW_UPDATE_CHAT_REQ        = 5;
        public const byte KW_UPDATE_PROFILE_FILL    = 6;
    }
}
