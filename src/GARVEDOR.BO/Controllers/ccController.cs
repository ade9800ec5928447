/*
 * Back-office MVC controller that builds view models for board administration, an excel download
 * log, site and classroom board lists and edit forms, and email, memo and talk screens. Each
 * action fills a VMCC (or VMCM) model from request fields, turns filters into a Hashtable passed
 * to a named Dao.Get query, and returns View(vm). List actions call SetHash first, then add their
 * own keys, and take pagetotalcount from the first returned row via GetCount. Board list actions
 * then make a second query for comment counts and copy them onto each board. Form actions tell
 * new, edit and reply apart by longval and Board.pbno.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GARVEDOR.Frame;
using GARVEDOR.Model;
using GARVEDOR.Base;
using GARVEDOR.Dao;
using System.Data;

namespace GARVEDOR.BO.Controllers
{
    public class ccController : BOBaseController
    {
        /// <summary>
        /// Fixed board number used by homesemployess and homer2 both as the list filter and for
        /// loading opening rows; the other actions take the board from the request instead.
        /// </summary>
        int employeeBoardNo = 13;
          #region BM 게시판관리
        /// <summary>
       /// BM 목록. 게시판 관리
       /// </summary>
       public ActionResult bms(VMCC vm)
       {
           vm.BMs = InitM<BoardMaster>();
           Hashtable oHT = SetHash(vm, true);
           // A position value of "3" is sent as position 0 plus isdefault 3; any other value, for
           // example "1", goes through as bmposition "1" with no isdefault key.
           if ("3".Equals(vm.stringval))
           {
               oHT.Add("bmposition", 0);
               oHT.Add("isdefault", 3);
           }
           else
           {
               oHT.Add("bmposition", vm.stringval);
           }
           oHT.Add("bmtype", vm.stringval2);
           oHT.Add("disptype", vm.stringval3);
           // stringval4 names the search column and defaults to "bmname", so a null column with
           // stringval5 "notice" adds bmname = "notice". Hashtable.Add throws on a duplicate key,
           // so the column name cannot be one of the keys already added above.
           vm.stringval4 = vm.stringval4 ?? "bmname";
           oHT.Add(vm.stringval4, vm.stringval5);
           vm.BMs = Dao.Get<BoardMaster>("board.bms", oHT);
           // Total count comes from the first row; with no rows GetCount receives null from
           // FirstOrDefault.
           vm.pagetotalcount = GetCount(vm.BMs.FirstOrDefault());
           return View(vm);
       }

       /// <summary>
       /// Edit form for a board master: intval above zero loads that board, otherwise an empty
       /// BoardMaster and no opening rows are shown.
       /// </summary>
       public ActionResult bmr(VMCC vm)
       {
          vm.BM = new BoardMaster();
          vm.BMOs = new List<BoardMasterOpening>();
          if(vm.intval > 0)
          {
              // First() throws when no row matches, so intval must name an existing board.
              vm.BM = Dao.Get<BoardMaster>("board.bms", new Hashtable(){{"bmno", vm.intval}}).First();
              // Opening rows are only loaded when the board has isuseopening set to 1; otherwise
              // BMOs stays the empty list.
              if(vm.BM.isuseopening == 1)
              {
                  vm.BMOs = Dao.Get<BoardMasterOpening>("board.bmos", vm.BM.bmno);
              }
          }
           return View(vm);
       }

       
        #endregion

       #region Excel Download Log
       public ActionResult exelboard(VMCM vm)
       {
           // On a plain GET the start and end time filters are cleared, so they only take effect
           // when the search form is posted.
           if (!IsPost())
           {
               vm.stringval5 = null;
               vm.stringval6 = null;
           }
           Hashtable oHT = SetHash(vm, false);
           // The current year default is assigned after SetHash has already built the hashtable.
           if (string.IsNullOrEmpty(vm.stringval))
           {
               vm.stringval = DateTime.Now.Year.ToString();
           }
           oHT.Add("userid", vm.stringval4);
           oHT.Add("sstime", vm.stringval5);
           oHT.Add("setime", vm.stringval6);
           oHT.Add("isallday", "1");//전체가져오기
           vm.excelloglook = Dao.Get<Excellog>("excellog.look", oHT);
           vm.pagetotalcount = GetCount(vm.excelloglook.FirstOrDefault());
           return View(vm);
       }
       #endregion

       #region 홈페이지
       public ActionResult homesemployess(VMCC vm)
       {
           vm.Boards2 = InitM<Board>();
           Hashtable oHT = SetHash(vm, true);
           // A site admin is pinned to their own ASNo and no site list is loaded; other users get
           // the site list (issite 1) to choose from.
           if (SUserInfo.IsSiteAdmin)
           {
               vm.stringval = SUserInfo.ASNo.ToString();
               vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
           }
           else
           {
               vm.Assigns = Dao.Get<Assign>("users.assigns", new Hashtable() { { "issite", 1 } });
           }

           // With no site chosen, isdefaults is "0,2"; with a site it is "3".
           vm.BMs = Dao.Get<BoardMaster>("board.bms", new Hashtable() { 
                { "asno", vm.stringval },
                { "bmposition", 0},
                { "isdefaults", string.IsNullOrEmpty(vm.stringval) ? "0,2" : "3"} 
           });
           vm.BMOs = new List<BoardMasterOpening>();
           // The list is always limited to employeeBoardNo, added as a string, and the opening
           // rows are read for the same board.
           oHT.Add("bmno", employeeBoardNo.ToString());
           vm.BMOs = Dao.Get<BoardMasterOpening>("board.bmos", employeeBoardNo);
           vm.Boards = Dao.Get<Board>("board.bs", oHT);
           vm.pagetotalcount = GetCount(vm.Boards.FirstOrDefault());
           // Comment counts are fetched in one query for all listed boards, e.g. bnos 5 and 8
           // become "5,8". First() throws if a board has no row in the count result, so that query
           // must return one row per bno.
           if (vm.Boards.Count() > 0)
           {
               vm.Boards2 = Dao.Get<Board>("board.bcmt.cnt", new Hashtable() { 
                    { "bnos", string.Join(",", vm.Boards.Select(s => s.bno)) } 
               });
               foreach (var oV in vm.Boards)
               {
                   oV.ccount = vm.Boards2.Where(w=>w.bno == oV.bno).First().ccount;
               }
           }
           return View(vm);
       }
       /// <summary>
       /// General site board list, filtered by site, board (stringval2), opening (stringval3),
       /// search text (stringval4) and position 0.
       /// </summary>
       public ActionResult homes(VMCC vm)
       {
           vm.Boards = InitM<Board>();
           Hashtable oHT = SetHash(vm, true);
           if (SUserInfo.IsSiteAdmin)
           {
               vm.stringval = SUserInfo.ASNo.ToString();
               vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
           }
           else
           {
               vm.Assigns = Dao.Get<Assign>("users.assigns", new Hashtable() { { "issite", 1 } });
           }

           vm.BMs = Dao.Get<BoardMaster>("board.bms", new Hashtable() { 
                { "asno", vm.stringval },
                { "bmposition", 0},
                { "isdefaults", string.IsNullOrEmpty(vm.stringval) ? "0,2" : "3"} 
           });
           vm.BMOs = new List<BoardMasterOpening>();
           // Opening rows are only loaded once a board is chosen; GetInt converts the posted board
           // number.
           if (!string.IsNullOrEmpty(vm.stringval2))
           {
               vm.BMOs = Dao.Get<BoardMasterOpening>("board.bmos", GetInt(vm.stringval2));
           }
           oHT.Add("asno", vm.stringval);
           oHT.Add("bmno", vm.stringval2);
           oHT.Add("opno", vm.stringval3);
           oHT.Add("scc", vm.stringval4);
           oHT.Add("bmposition", "0");//일반만 가져오기

           // "Y" in stringval6 switches to the bsnoReplies query; any other value, null included,
           // uses board.bs.
           if (vm.stringval6 == "Y")
           {
               vm.Boards = Dao.Get<Board>("board.bsnoReplies", oHT);
           }
           else
           {
               vm.Boards = Dao.Get<Board>("board.bs", oHT);
           }
           vm.pagetotalcount = GetCount(vm.Boards.FirstOrDefault());
           if (vm.Boards.Count() > 0)
           {
               vm.Boards2 = Dao.Get<Board>("board.bcmt.cnt", new Hashtable() { 
                    { "bnos", string.Join(",", vm.Boards.Select(s => s.bno)) } 
               });
               foreach (var oV in vm.Boards)
               {
                   oV.ccount = vm.Boards2.Where(w=>w.bno == oV.bno).First().ccount;
               }
           }
           return View(vm);
       }
       /// <summary>
       /// Write or edit form for the employee board: a posted Board with pbno is a reply, longval
       /// above zero without pbno is an edit, anything else is a new post.
       /// </summary>
       public ActionResult homer2(VMCC vm)
       {
           if (vm.Board != null && vm.Board.pbno != null)//답글일경우
           {
               vm.Board.isopen = 1;//답글은 무조건 공개
           }
           else
           {
               // Any posted Board without pbno is replaced, so its posted values are not carried
               // into the form.
               vm.Board = new Board() { isopen = 1 };
           }
           // Only a site admin gets IsSiteAdmin set to true; for others the model keeps its posted
           // or default value.
           if (SUserInfo.IsSiteAdmin)
           {
               vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
           }
           vm.BMs = new List<BoardMaster>();
           vm.FileList = new List<File>();
           vm.BMOs = new List<BoardMasterOpening>();
           vm.BoardCMTs = new List<BoardCMT>();
           if (vm.longval > 0 && vm.Board.pbno == null)//수정
           {
               vm.Board = Dao.Get<Board>("board.get", vm.longval).First();
               // File group numbers are joined with a leading comma that Substring(1) strips:
               // fgnothumb 10 and fgno 20 give "10,20", only fgno 20 gives "20", and neither
               // leaves FileList empty.
               string sFileNos = "";
               if (vm.Board.fgnothumb != null)
               {
                   sFileNos += "," + vm.Board.fgnothumb;
               }
               if (vm.Board.fgno != null)
               {
                   sFileNos += "," + vm.Board.fgno;
               }
               if (sFileNos != "")
               {
                   vm.FileList = GetFiles(sFileNos.Substring(1));
               }
               vm.BoardCMTs = Dao.Get<BoardCMT>("board.boardcmts", vm.Board.bno);

           }
           else
           {
               // New posts and replies get the board list with isdefaults "0,2,3" to pick from;
               // edits do not.
               vm.BMs = Dao.Get<BoardMaster>("board.bms", new Hashtable() { 
                    { "asno", vm.stringval },
                    { "bmposition", 0},
                    { "isdefaults", "0,2,3"} 
               });
           }
           // Opening rows always come from employeeBoardNo, whatever board was loaded for editing.
           vm.BMOs = Dao.Get<BoardMasterOpening>("board.bmos", employeeBoardNo);
           if (vm.Board.pbno != null)//답글일경우
           {
               // The parent post must exist, since First() throws on an empty result.
               vm.BoardP = Dao.Get<Board>("board.get", vm.Board.pbno.Value).First();
               if (vm.Board != null)
               {
                   vm.Board.issecr = vm.BoardP.issecr;//비밀글설정은 원글에 따라 간다
               }
           }
           vm.SCUserName = SUserInfo.UserName;
           // Gives the view the fixed board number, since no board list is loaded when editing.
           ViewBag.bmno =employeeBoardNo;
           return View(vm);
       }

       /// <summary>
       /// Same new, edit and reply flow as homer2, but not tied to employeeBoardNo and without
       /// ViewBag.bmno.
       /// </summary>
       public ActionResult homer(VMCC vm)
       {
           if (vm.Board != null && vm.Board.pbno != null)//답글일경우
           {
               vm.Board.isopen = 1;//답글은 무조건 공개
           }
           else
           {
               vm.Board = new Board() { isopen = 1 };
           }
           if (SUserInfo.IsSiteAdmin)
           {
               vm.IsSiteAdmin = SUserInfo.IsSiteAdmin;
           }
           vm.BMs = new List<BoardMaster>();
           vm.FileList = new List<File>();
           vm.BMOs = new List<BoardMasterOpening>();
           vm.BoardCMTs = new List<BoardCMT>();
           if (vm.longval > 0 && vm.Board.pbno == null)//수정
           {
               vm.Board = Dao.Get<Board>("board.get", vm.longval).First();
               string sFileNos = "";
               if (vm.Board.fgnothumb != null)
               {
                   sFileNos += "," + vm.Board.fgnothumb;
               }
               if (vm.Board.fgno != null)
               {
                   sFileNos += "," + vm.Board.fgno;
               }
               if (sFileNos != "")
               {
                   vm.FileList = GetFiles(sFileNos.Substring(1));
               }
               
               // Opening rows come from the edited board's own bmno and only when isuseopening is
               // 1; new posts and replies keep an empty BMOs.
               if(vm.Board.isuseopening==1){
                   vm.BMOs = Dao.Get<BoardMasterOpening>("board.bmos", vm.Board.bmno);
               }
               vm.BoardCMTs = Dao.Get<BoardCMT>("board.boardcmts", vm.Board.bno);

           }
           else
           {
               vm.BMs = Dao.Get<BoardMaster>("board.bms", new Hashtable() { 
                    { "asno", vm.stringval },
                    { "bmposition", 0},
                    { "isdefaults", "0,2,3"} 
               });
           }
          
           if (vm.Board.pbno != null)//답글일경우
           {
               vm.BoardP = Dao.Get<Board>("board.get", vm.Board.pbno.Value).First();
               if (vm.Board != null)
               {
                   vm.Board.issecr = vm.BoardP.issecr;//비밀글설정은 원글에 따라 간다
               }
           }
           vm.SCUserName = SUserInfo.UserName;
           return View(vm);
       }
        #endregion
       #region 게시판 reports
       /// <summary>
       /// Classroom board list: teachers see only their own terms, courses and posts, others see
       /// everything.
       /// </summary>
       public ActionResult rooms(VMCC vm)
       {
           vm.Boards = InitM<Board>();
           Hashtable oHT = SetHash(vm, true);
           if (SUserInfo.IsTeacher)
           {
               vm.Terms = Dao.Get<Term>("cm.myterm", SUserInfo.UserNo);
           }
           else
           {
               vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
           }
           vm.CMs = new List<CM>();
           // Courses are only listed once a term (stringval2) is chosen; teachers get their own,
           // others all non-master courses.
           if (!string.IsNullOrEmpty(vm.stringval2))
           {
               if (SUserInfo.IsTeacher)
               {
                   vm.CMs = Dao.Get<CM>("cm.mycms", new Hashtable() { 
                        { "tmno", vm.stringval2 },
                        { "userno",SUserInfo.UserNo}
                     });
               }
               else
               {
                   vm.CMs = Dao.Get<CM>("cm.cms", new Hashtable() { 
                        { "tmno", vm.stringval2 },
                        { "ismaster", 0},
                        { "orderby", "d.cname,d.classno"}//강좌명으로 순서
                     });
               }
           }
           
           vm.BMs = Dao.Get<BoardMaster>("board.bms", new Hashtable() { 
                { "bmposition", 1},//강의실게시판만
          });
           // Only the narrowest filter is sent: choosing a term drops the year, and choosing a
           // course (stringval3 "7") drops the term, leaving cmno "7" alone.
           oHT.Add("tyear", !string.IsNullOrEmpty(vm.stringval2)?null : vm.stringval);
           oHT.Add("tmno", !string.IsNullOrEmpty(vm.stringval3) ? null: vm.stringval2);
           oHT.Add("cmno", vm.stringval3);
           oHT.Add("bmno", vm.stringval4);
           oHT.Add("scc", vm.stringval5);
           if (SUserInfo.IsTeacher)
           {
               // Restricts teachers to posts on their own courses.
               oHT.Add("teacherno", SUserInfo.UserNo);
           }
           if (vm.stringval6 == "Y")
           {
               vm.Boards = Dao.Get<Board>("board.roombsnoReplies", oHT);
           }
           else
           {
               vm.Boards = Dao.Get<Board>("board.roombs", oHT);
           }
           vm.pagetotalcount = GetCount(vm.Boards.FirstOrDefault());
           if (vm.Boards.Count() > 0)
           {
               vm.Boards2 = Dao.Get<Board>("board.bcmt.cnt", new Hashtable() { 
                    { "bnos", string.Join(",", vm.Boards.Select(s => s.bno)) } 
               });
               foreach (var oV in vm.Boards)
               {
                   oV.ccount = vm.Boards2.Where(w => w.bno == oV.bno).First().ccount;
               }
           }
           return View(vm);
       }
       /// <summary>
       /// Write or edit form for classroom posts. Replies get an empty term list, while new posts
       /// and edits load the teacher's own terms or all terms.
       /// </summary>
       public ActionResult roomr(VMCC vm)
       {
           if (vm.Board != null && vm.Board.pbno != null)//답글일경우
           {
               vm.Board.isopen = 1;//답글은 무조건 공개
               vm.Terms = new List<Term>();
           }
           else
           {
               vm.Board = new Board() { isopen = 1 };
               if (SUserInfo.IsTeacher)
               {
                   vm.Terms = Dao.Get<Term>("cm.myterm", SUserInfo.UserNo);
               }
               else
               {
                   vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
               }
           }

           vm.FileList = new List<File>();
           vm.BoardCMTs = new List<BoardCMT>();
           // Edit path, taken only when longval is above zero and the post is not a reply; files
           // and comments are loaded as in homer.
           if (vm.longval > 0 && vm.Board.pbno == null)//수정
           {
               vm.Board = Dao.Get<Board>("board.get", vm.longval).First();
               string sFileNos = "";
               if (vm.Board.fgnothumb != null)
               {
                   sFileNos += "," + vm.Board.fgnothumb;
               }
               if (vm.Board.fgno != null)
               {
                   sFileNos += "," + vm.Board.fgno;
               }
               if (sFileNos != "")
               {
                   vm.FileList = GetFiles(sFileNos.Substring(1));
               }
               vm.BoardCMTs = Dao.Get<BoardCMT>("board.boardcmts", vm.Board.bno);
           }
           // Unlike homer and homer2, the reply keeps its own issecr; it is not copied from the
           // parent.
           if (vm.Board.pbno != null)//답글일경우
           {
               vm.BoardP = Dao.Get<Board>("board.get", vm.Board.pbno.Value).First();
           }
           
           vm.SCUserName = SUserInfo.UserName;
           return View(vm);
       }
        #endregion
       #region 이메일 reports
       public ActionResult emails(VMCC vm)
       {
           vm.Emails = InitM<EmailSend>();
           // Page size is fixed at 100 here, overriding any request value, and is set before
           // SetHash runs.
           vm.pagerowcount = 100;
           Hashtable oHT = SetHash(vm, true);
           vm.Emails = Dao.Get<EmailSend>("common.emailsends", oHT);
           vm.pagetotalcount = GetCount(vm.Emails.FirstOrDefault());
           return View(vm);
       }
        
       /// <summary>
       /// Email compose form: loads terms, sites with status 1 and all menu auths as recipient pick
       /// lists, with an empty EmailSend.
       /// </summary>
       public ActionResult emailr(VMCC vm)
       {
           vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
           vm.Assigns = Dao.Get<Assign>("users.assigns", new Hashtable() { { "status", 1 } });
           vm.userauths = Dao.Get<UserAuth>("sys.menu.auths", new Hashtable() { { "isall", 1 } });
           vm.EmailSend = new EmailSend();
           return View(vm);
       }
       #endregion
       #region memo reports
       /// <summary>
       /// Received memos, always limited to the signed-in user's number.
       /// </summary>
       public ActionResult memos(VMCC vm)
       {
           vm.Memos = InitM<Memo>();
           Hashtable oHT = SetHash(vm, true);
           oHT.Add("userno", SUserInfo.UserNo);
           vm.Memos = Dao.Get<Memo>("common.list.rcv", oHT);
           
           vm.pagetotalcount = GetCount(vm.Memos.FirstOrDefault());

           return View(vm);
       }

       public ActionResult memosends(VMCC vm)
       {
           vm.Memos = InitM<Memo>();
           Hashtable oHT = SetHash(vm, true);
           oHT.Add("userno", SUserInfo.UserNo);
           // The indexer replaces any pagenum and pagerowsize already in the hashtable instead of
           // throwing as Add would. pagenum.Value throws if the request carried no page number.
           oHT["pagenum"] = vm.pagenum.Value;
           oHT["pagerowsize"] = vm.pagerowcount;
           vm.Memos2 = Dao.Get<Memo>("common.list.send", oHT);
           // Details are only fetched when the page has memos, joined as an mno list, e.g. "3,9";
           // otherwise Memos3 is left as posted.
           if (vm.Memos2.Count() > 0)
           {
               vm.Memos3 = Dao.Get<Memo>("common.list.senddata", new Hashtable()
                    { { "mnos",string.Join(",",vm.Memos2.Select(s=>s.mno.ToString()))} 
               });
           }
           vm.pagetotalcount = GetCount(vm.Memos2.FirstOrDefault());

           return View(vm);
       }

       public ActionResult memosend(VMCC vm)
       {
           vm.Assigns = Dao.Get<Assign>("users.assigns", new Hashtable() { { "issite", 1 } });
           vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
           ViewBag.PopupMenuName = vm.mno > 0 ? "쪽지발송(답장)" : "쪽지발송";
           vm.Memo = new Memo();
           // A positive mno means a reply: the original memo is loaded as the starting point, then
           // mno 42 becomes mno 0 with pmno 42, so it is saved as a new memo linked to 42.
           if (vm.mno > 0)
           { 
               vm.Memo = Dao.Get<Memo>("common.memo", new Hashtable() { 
                        {"mno",vm.mno }
                        })
                    .First();
               vm.Memo.mno = 0;//처음으로
               vm.Memo.pmno = vm.mno;
           }
           vm.userauths = Dao.Get<UserAuth>("sys.menu.auths", new Hashtable() { { "isall", 1 } });
           return View(vm);
       }

       /// <summary>
       /// "S" shows the memo as sent, anything else as received; the memo query always carries the
       /// current user as sno.
       /// </summary>
       public ActionResult memoview(VMCC vm)
       {
           ViewBag.PopupMenuName = "S".Equals(vm.sendorrcv) ? "보낸쪽지" : "받은쪽지";
           vm.Memo = Dao.Get<Memo>("common.memo", new Hashtable() { 
                {"mno",vm.mno },
                {"sno",SUserInfo.UserNo}
            })
                    .First();
           // In the sent view userno is null, so the recipient list is not limited to one user; in
           // the received view it is the current user.
           vm.Memos = Dao.Get<Memo>("common.memouser", new Hashtable() { 
                {"mno",vm.mno },
                {"userno","S".Equals(vm.sendorrcv)? null:(long?) SUserInfo.UserNo}
            });
           // Files are only loaded when the memo has a file group; otherwise FileList keeps its
           // posted value.
           if (vm.Memo.fgno != null)
           {
               vm.FileList = GetFiles(vm.Memo.fgno.Value);
           }
           return View(vm);
       }

       #endregion

       #region talk reports
       /// <summary>
       /// Talk messages sent by the signed-in user, paged like memos.
       /// </summary>
       public ActionResult talks(VMCC vm)
       {
           vm.Memos = InitM<Memo>();
           Hashtable oHT = SetHash(vm, true);
           oHT.Add("userno", SUserInfo.UserNo);
           vm.Memos = Dao.Get<Memo>("common.talklist.send", oHT);

           vm.pagetotalcount = GetCount(vm.Memos.FirstOrDefault());

           return View(vm);
       }
       /// <summary>
       /// Talk compose form with the same site, term and menu auth pick lists as memosend and an
       /// empty Memo.
       /// </summary>
       public ActionResult talkr(VMCC vm)
       {
           vm.Assigns = Dao.Get<Assign>("users.assigns", new Hashtable() { { "issite", 1 } });
           vm.Terms = Dao.Get<Term>("cm.term.ys", new Hashtable());
           vm.Memo = new Memo();
           vm.userauths = Dao.Get<UserAuth>("sys.menu.auths", new Hashtable() { { "isall", 1 } });
           return View(vm);
       }

       #endregion
    }
}
