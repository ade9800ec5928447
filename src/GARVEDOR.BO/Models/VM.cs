/*
 * Property-only containers that bundle many model objects and loose values into one object. VMBase
 * holds the fields shared by all of them, and eight subclasses each add their own lists and single
 * records. VMBase mixes generically named slots (stringval to stringval23, addstringval to
 * addstringval7, intval to intval3, longval) with paging, export, search and role fields and
 * common lookup lists. With no logic here, a generic slot means only what the code filling and
 * reading it decides. The Pay.cs records appear in VMLect, VMCRoom and VMPay.
 */
using System.Collections.Generic;

namespace GARVEDOR.Model
{
    public class VMBase
    {
        /// <summary>
        /// These string slots have no fixed meaning in this class. The same slot may carry
        /// different data depending on which code sets it, so check every reader before reusing
        /// one.
        /// </summary>
        public string stringval { get; set; }
        public string stringval2 { get; set; }
        public string stringval3 { get; set; }
        public string stringval4 { get; set; }
        public string stringval5 { get; set; }
        public string stringval6 { get; set; }
        public string stringval7 { get; set; }
        public string stringval8 { get; set; }
        public string stringval9 { get; set; }
        public string stringval10 { get; set; }
        public string stringval11 { get; set; }
        public string stringval12 { get; set; }
        public string stringval13 { get; set; }
        public string stringval14 { get; set; }
        public string stringval15 { get; set; }
        public string stringval16 { get; set; }
        public string stringval17 { get; set; }
        public string stringval18 { get; set; }
        public string stringval19 { get; set; }
        public string stringval20 { get; set; }
        public string stringval21 { get; set; }
        public string stringval22 { get; set; }
        public string stringval23 { get; set; }
        public string addstringval { get; set; }
        public string addstringval2 { get; set; }
        public string addstringval3 { get; set; }
        public string addstringval4 { get; set; }
        public string addstringval5 { get; set; }
        public string addstringval6 { get; set; }
        public string addstringval7 { get; set; }
        /// <summary>
        /// Value-type slots default to 0 when unset, so a 0 cannot be told apart from "never
        /// assigned".
        /// </summary>
        public int intval { get; set; }
        public int intval2 { get; set; }
        public int intval3 { get; set; }
        public long longval { get; set; }
        /// <summary>
        /// Nullable, so a missing page number is null and distinct from page 0. pagerowcount and
        /// pagetotalcount below default to 0 instead.
        /// </summary>
        public int? pagenum { get; set; }
        public int pagerowcount { get; set; }
        public int pagetotalcount { get; set; }
        public int tabidx { get; set; }
        /// <summary>
        /// An int rather than a bool. This class gives its values no meaning; only the code that
        /// reads it decides which values count.
        /// </summary>
        public int isexceldown { get; set; }
        public string excelname { get; set; }
        public Excellog excellog { get; set; }
        public string searchtext { get; set; }
        public string searchtype { get; set; }
        public string viewname { get; set; }
        /// <summary>
        /// Three independent bools, so more than one can be true at once. Nothing here derives them
        /// from userauths.
        /// </summary>
        public bool IsAdmin { get; set; }
        public bool IsSiteAdmin { get; set; }
        public bool IsProf { get; set; }
        public string SCUserName { get; set; }
        /// <summary>
        /// All list properties start as null, not empty, until assigned. Code must create or test
        /// them before adding items or iterating.
        /// </summary>
        public List<ComCode> ComCodes { get; set; }
        public List<ComCode> ComCodes2 { get; set; }
        public List<File> FileList { get; set; }
        public List<File> FileList2 { get; set; }
        public List<Term> Terms { get; set; }
        public List<CG> CGs { get; set; }
        public List<CM> CMs { get; set; }
        /// <summary>
        /// A property named the same as its type, which C# allows. It holds one CM alongside the
        /// CMs list.
        /// </summary>
        public CM CM { get; set; }
        public List<Lect> Lects { get; set; }
        public List<Assign> Assigns { get; set; }
        public List<UserAuth> userauths { get; set; }
    }

    /// <summary>
    /// SCUserNo lives only in this subclass, while SCUserName sits in VMBase for every view model.
    /// </summary>
    public class VMUser : VMBase
    {
        public List<Users> Users { get; set; }
        public Users User { get; set; }
        public List<CMPR> CMPRs { get; set; }
        public List<Councel> Councels { get; set; }
        public Councel Councel { get; set; }
        /// <summary>
        /// A single Assign, separate from the Assigns list inherited from VMBase. VMCM declares its
        /// own Assign the same way.
        /// </summary>
        public Assign Assign { get; set; }
        public List<AssignMan> AssignMans { get; set; }
        public List<AssignFee> AssignFees { get; set; }
        public long SCUserNo { get; set; }
    }

    public class VMUsersLeave : VMBase
    {
        public string LeaveStatus { get; set; }
        public List<UserLeave> UserLeaves { get; set; }
    }

    public class VMCM : VMBase
    {
        public List<Exam> Exams { get; set; }
        public Exam Exam { get; set; }
        public List<ExamUser> ExamUsers { get; set; }
        public List<ExamUserRenew> ExamUserRenews { get; set; }
        public Assign Assign { get; set; }
        /// <summary>
        /// A list of Excellog, separate from the single excellog inherited from VMBase.
        /// </summary>
        public List<Excellog> excelloglook { get; set; }
    }

    /// <summary>
    /// The largest subclass. PayDVRs is the only Pay.cs type it carries.
    /// </summary>
    public class VMLect : VMBase
    {
        public Lect Lect { get; set; }
        public List<LectEX> LectEXes { get; set; }
        public List<LectSD> LectSDs { get; set; }
        public List<LectInningPage> LectInningPages { get; set; }
        public EmailSend EmailSend { get; set; }
        public List<SCDLect> SCDLects { get; set; }
        public List<CMRS> CMRSs { get; set; }
        public CMRS CMRS { get; set; }
        public List<RSCQ> RSCQs { get; set; }
        public List<LectRS> LectRSs { get; set; }
        public List<PayDVR> PayDVRs { get; set; }
        public List<EduB2B> EduB2Bs { get; set; }
        public EduB2B EduB2B { get; set; }
        public List<CMInning> CMInnings { get; set; }
        public CMInning CMInning { get; set; }
        public List<CMinningscd> CMinningscds { get; set; }
        public List<LectInning> LectInnings { get; set; }
        public CMEV CMEV { get; set; }
        public List<CMEX> CMEXes { get; set; }
        public List<CMSD> CMSDs { get; set; }
    }

    /// <summary>
    /// Carries PayItem and PayTax lists but no Pay records themselves.
    /// </summary>
    public class VMCRoom : VMBase
    {
        public List<PayItem> PayItems { get; set; }
        public List<PayTax> PayTaxes { get; set; }
    }

    /// <summary>
    /// payno, userno and rfdno are plain longs that default to 0. Nothing keeps them in step with
    /// Pay.payno or the rows in PayItems and PayRfds.
    /// </summary>
    public class VMPay : VMBase
    {
        public long payno { get; set; }
        public long userno { get; set; }
        public long rfdno { get; set; }
        public int isexamready { get; set; }
        public Pay Pay { get; set; }
        public List<PayItem> PayItems { get; set; }
        public List<PayRfd> PayRfds { get; set; }
        public Lect Lect { get; set; }
    }

    /// <summary>
    /// PCMs is a second List&lt;CM&gt;, separate from the CMs list inherited from VMBase.
    /// </summary>
    public class VMMM : VMBase
    {
        public List<Data> Datas { get; set; }
        public List<Data> Datas2 { get; set; }
        public List<ActLog> ActLogs { get; set; }
        public List<AuthLog> AuthLogs { get; set; }
        public List<CMLect> CMLects { get; set; }
        public List<CM> PCMs { get; set; }
        public List<CMCalc> CMCalcs { get; set; }
    }

    /// <summary>
    /// Holds two single Board slots (Board and BoardP) and three Memo lists. Which is which depends
    /// only on the code that fills them.
    /// </summary>
    public class VMCC : VMBase
    {
        public List<BoardMaster> BMs { get; set; }
        public BoardMaster BM { get; set; }
        public List<BoardMasterOpening> BMOs { get; set; }
        public List<Board> Boards { get; set; }
        public List<Board> Boards2 { get; set; }
        public Board Board { get; set; }
        public Board BoardP { get; set; }
        public List<BoardCMT> BoardCMTs { get; set; }
        public List<EmailSend> Emails { get; set; }
        public EmailSend EmailSend { get; set; }
        public List<Memo> Memos { get; set; }
        public List<Memo> Memos2 { get; set; }
        public List<Memo> Memos3 { get; set; }
        public Memo Memo { get; set; }
        /// <summary>
        /// mno is a long that defaults to 0. sendorrcv is free text with no check in this class.
        /// </summary>
        public long mno { get; set; }
        public string sendorrcv { get; set; }
    }
}
