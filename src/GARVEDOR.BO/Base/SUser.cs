/*
 * Account kept in session; its role flags are read-only and derived only from UserType.
 */
namespace GARVEDOR.Base
{
    /// <summary>로그인한 계정 (세션에 보관)</summary>
    public class SUser
    {
        public long UserNo { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public int UserType { get; set; }
        public int ASNo { get; set; }
        /// <summary>
        /// Any UserType of 90 or more counts as admin, so 96, 97 and 99 also satisfy IsAdmin, while
        /// 81 and 11 do not.
        /// </summary>
        public bool IsAdmin { get { return UserType >= 90; } }
        public bool IsSysAdmin { get { return UserType == 99; } }
        public bool IsSubAdmin { get { return UserType == 96 || UserType == 97; } }
        public bool IsSubAdmin96 { get { return UserType == 96; } }
        public bool IsSubAdmin97 { get { return UserType == 97; } }
        public bool IsSiteAdmin { get { return UserType == 81; } }
        public bool IsTeacher { get { return UserType == 11; } }
    }
}
