drop database if exists garvedor; create database garvedor character set utf8mb4 collate utf8mb4_unicode_ci; use garvedor;
create or replace user 'garvedor'@'127.0.0.1' identified by 'garvedor'; grant all on garvedor.* to 'garvedor'@'127.0.0.1';
create or replace user 'garvedor'@'localhost' identified by 'garvedor'; grant all on garvedor.* to 'garvedor'@'localhost';

-- frame
create table users (userno int auto_increment primary key, userid varchar(50) not null unique, pwd varchar(100), username varchar(50), usertype int default 1, asno int, status int default 1,
 userpno varchar(14), mobile varchar(20), telno varchar(20), email varchar(100), post varchar(10), addr varchar(200), depart varchar(50), uduty varchar(50),
 ccposition int, ccjob int, bldgcat int, slevel int, fgnoprofile int, cdt datetime default now());
create table userleave (ulno int auto_increment primary key, userno int, leavestatus int default 1, leavereason varchar(500), leavedt datetime default now());
create table councel (cno int auto_increment primary key, userno int, content text, uno int, cdt datetime default now());
create table assign (asno int auto_increment primary key, ascode int, asname varchar(100), ceoname varchar(50), brno varchar(10), grno varchar(13), eino varchar(20),
 astype int, asctg int, askey int, btype varchar(50), bkind varchar(50), post varchar(10), adr1 varchar(200), adr2 varchar(200), telno varchar(20), fax varchar(20), email varchar(100),
 isjoin int default 1, joindate date, joinprice int default 0, status int default 1, issite int default 0, sitename varchar(100), siteurl varchar(200), sitelogo int,
 fgnobno int, fgnobank int, salesamount bigint default 0, mcount int default 0, cdt datetime default now());
create table assignman (amno int auto_increment primary key, asno int, mjtype int, depart varchar(50), mname varchar(50), position varchar(50), telno varchar(20), mobile varchar(20),
 email varchar(100), post2 varchar(10), adr2 varchar(200), cdt datetime default now());
create table assignfee (afno int auto_increment primary key, asno int, fyear int, fnprice int default 0, fnstatus int default 0, paydate date, memo varchar(200), uno int, cdt datetime default now());
create table comcode (cgroup varchar(30), ccode int, cname varchar(100), isuse int default 1, refcode varchar(10), corder int, primary key(cgroup, ccode));
create table files (fno int auto_increment primary key, fgno int, orgname varchar(200), savename varchar(200), fsize bigint, cdt datetime default now());
create table menu (mnno int auto_increment primary key, usertype int, mname varchar(50), murl varchar(100), morder int);
create table actlog (alno int auto_increment primary key, logtype int, logtarget int, logdata varchar(500), userno int, uno int, uip varchar(50), cdt datetime default now());
create table excellog (elno int auto_increment primary key, userno int, userip varchar(50), exname varchar(200), reason varchar(500), cdt datetime default now());
create table loginlog (llno int auto_increment primary key, userno int, userid varchar(50), logsite int default 0, loginstatus int, uip varchar(50), cdt datetime default now());
create table pagelog (plno int auto_increment primary key, userno int, purl varchar(500), uip varchar(50), cdt datetime default now());
create table authlog (alno int auto_increment primary key, userno int, authdata varchar(500), uno int, uip varchar(50), cdt datetime default now());

-- courses
create table term (tmno int auto_increment primary key, tyear int, tseq int, tmname varchar(50));
create table cg (cgno int auto_increment primary key, pcgno int, cgname varchar(100), isuse int default 1, isdel int default 0, issecond int default 0);
create table cm (cmno int auto_increment primary key, pcmno int, tmno int, cgno int, cname varchar(200), classno int default 1, cshape int default 0, status int default 1,
 ismaster int default 0, isdel int default 0, sstime datetime, setime datetime, sdate datetime, edate datetime, infee int default 0, outfee int default 0, studytime int default 0,
 studyplace int, maxcount int default 0, lectcount int default 0, cdt datetime default now());
create table cmpr (cmno int, userno int, ismaster int default 0, primary key(cmno, userno));
create table cmev (cmno int primary key, attrate decimal(5,1) default 80, passpoint decimal(5,1) default 60, ex0rate int, ex1rate int, sd0rate int);
create table cminning (cmino int auto_increment primary key, cmno int, inning int, title varchar(200), isonline int default 0, isscd int default 0, studyplace int, sdate datetime, edate datetime);
create table cminningscd (cmisno int auto_increment primary key, cmno int, cmino int, title varchar(200), studyplace int, sdate datetime, edate datetime);
create table cmex (exno int auto_increment primary key, cmno int, extype int default 0, exname varchar(200), sdate datetime, edate datetime);
create table cmsd (sdno int auto_increment primary key, cmno int, sdtype int default 0, sdname varchar(200), content text, sdate datetime, edate datetime, fgno int);
create table rsc (rscno int auto_increment primary key, rscname varchar(200));
create table rscq (rscqno int auto_increment primary key, rscno int, qno int, qtext varchar(500), atype int default 0);
create table rscqi (qino int auto_increment primary key, rscqno int, qiorder int, qitext varchar(200));
create table cmrs (rsno int auto_increment primary key, cmno int, rscno int, rstype int default 0, teacherno int, sdate datetime, edate datetime);
create table cmcalc (cmno int primary key, feeloc int, pfee int, feebkpr int, feebrt int, feemat int, feefoo int, feeetc int, prtcnt int, manager varchar(50));

-- applications
create table lect (lectno int auto_increment primary key, cmno int, userno int, asno int, payno int, status int default 0, isready int default 0, iscomplete int default 0,
 completeno varchar(30), attrate decimal(5,1) default 0, tpoint decimal(5,1) default 0, isrebate int default 0, isdorm int default 0, typeman int, typeedu int, typegrade int,
 typejob int, typejobitem int, studyplace varchar(10), cmisno int, estart datetime, eend datetime, association varchar(100), uno int, uip varchar(50), cdt datetime default now());
create table lectinning (lino int auto_increment primary key, lectno int, cmino int, istatus int default 0, attdt datetime);
create table lectinningpage (lipno int auto_increment primary key, lectno int, cmino int, isscd int default 0, title varchar(200), fgno int, cdt datetime default now());
create table lectex (lectno int, exno int, estate int default 0, tpoint decimal(5,1) default 0, estart datetime, eend datetime, eip varchar(50), isbyadmin int default 0, primary key(lectno, exno));
create table lectsd (lsno int auto_increment primary key, lectno int, sdno int, sdstate int default 0, content text, fgno int, cpoint decimal(5,1), feedback text, copyrate decimal(5,1),
 isproduct int default 0, isproductx int default 0, submittime datetime, submitip varchar(50), checktime datetime, checkip varchar(50));
create table lectrs (lrsno int auto_increment primary key, lectno int, rsno int, rscqno int, atext varchar(2000), cdt datetime default now());
create table scdlect (slno int auto_increment primary key, lectno int, cdt datetime default now());
create table edub2b (eduno int auto_increment primary key, asname varchar(100), mname varchar(50), mobile varchar(20), email varchar(100), title varchar(200), content text,
 status int default 0, fgno int, cdt datetime default now());

-- exams
create table exam (exno int auto_increment primary key, ename varchar(200), cert int, certgrade int, cgno int, edate datetime, rsdate datetime, redate datetime, examplace varchar(200),
 fee int default 0, status int default 0, isopen int default 1, fgno int, cdt datetime default now());
create table examuser (euno int auto_increment primary key, exno int, userno int, payno int, pstatus int default 0, ispass int default 0, point decimal(5,1), certno varchar(30),
 certdate date, isprint int default 0, cdt datetime default now());
create table examuserrenew (eurno int auto_increment primary key, exno int, userno int, certno varchar(30), renewdate date, isprint int default 0, cdt datetime default now());

-- payments
create table pay (payno int auto_increment primary key, userno int, asno int, payamt int default 0, refundamt int default 0, pstatus int default 0, rstatus int default 0, ptype int,
 isgroup int default 0, isunpay int default 0, tbank varchar(50), tbankaccnum varchar(50), tbankuser varchar(50), payoktime datetime, cdt datetime default now());
create table payitem (piino int auto_increment primary key, payno int, iptype int default 0, itemno int, itemname varchar(200), amt int default 0, rstatus int default 0,
 studyplace int, cmistudyplace int);
create table payrfd (rfdno int auto_increment primary key, payno int, piino int, rstatus int default 0, refundamt int default 0, reason varchar(500), rbank varchar(50),
 rbankaccnum varchar(50), rbankuser varchar(50), fgnor int, fgnob int, uno int, cdt datetime default now());
create table paytax (taxno int auto_increment primary key, payno int, asname varchar(100), ceoname varchar(50), asaddr varchar(300), brno varchar(10), btype varchar(50), bkind varchar(50),
 manname varchar(50), telno varchar(20), email varchar(100), isreceipt int default 0, taxamt int default 0, taxdatereq date, taxdate date, realtaxdate date, status int default 0,
 ischeck int default 0, iscancel int default 0, cdt datetime default now());
create table paydvr (payno int primary key, isdvr int default 0, dvrcode int, dvrno varchar(50), rcvname varchar(50), post varchar(10), addr1 varchar(200), addr2 varchar(200),
 cdt datetime default now());

-- boards, e-mails, memos
create table boardmaster (bmno int auto_increment primary key, bmname varchar(100), bmposition int default 0, bmtype int default 0, disptype int default 0, isdefault int default 0, asno int,
 isuse int default 1, isuseopening int default 0, cdt datetime default now());
create table boardmasteropening (opno int auto_increment primary key, bmno int, opname varchar(100), oporder int);
create table board (bno int auto_increment primary key, bmno int, opno int, pbno int, asno int, cmno int, uno int, title varchar(300), content text, isopen int default 1,
 issecr int default 0, viewcount int default 0, fgno int, fgnothumb int, cdt datetime default now());
create table boardcmt (bcno int auto_increment primary key, bno int, uno int, content text, cdt datetime default now());
create table emailsend (esno int auto_increment primary key, title varchar(300), content text, sendemail varchar(100), sendname varchar(50), rcvcount int default 0, uno int, cdt datetime default now());
create table memo (mno int auto_increment primary key, pmno int, sno int, mtype int default 0, title varchar(300), content text, fgno int, cdt datetime default now());
create table memouser (mno int, userno int, readdt datetime, primary key(mno, userno));

-- common codes, state names too (lstatus: lect.status, pstatus: pay/examuser.pstatus, rstatus: pay.rstatus, rfdstatus: payrfd.rstatus)
insert into comcode (cgroup, ccode, cname) values
('typeman',1,'건설기술인'),('typeman',2,'품질관리자'),('typeman',3,'안전관리자'),
('typeedu',1,'최초교육'),('typeedu',2,'계속교육'),('typeedu',3,'승급교육'),
('typegrade',1,'초급'),('typegrade',2,'중급'),('typegrade',3,'고급'),('typegrade',4,'특급'),
('typejob',40,'토목'),('typejob',41,'건축'),('typejob',42,'기계'),('typejob',43,'조경'),('typejob',44,'안전관리'),('typejob',45,'환경'),
('typejob',46,'도시·교통'),('typejob',47,'건설지원'),('typejob',48,'건설정보통신'),('typejob',49,'전기'),('typejob',57,'품질관리'),
('typejob40',4001,'토목구조'),('typejob40',4002,'토질·지질'),('typejob41',4101,'건축계획·설계'),('typejob41',4102,'건축시공'),
('typejob42',4201,'공조냉동'),('typejob42',4202,'건설기계'),('typejob43',4301,'조경계획'),('typejob43',4302,'조경시공관리'),('typejob44',4401,'건설안전'),('typejob44',4402,'소방'),
('typejob45',4501,'대기관리'),('typejob45',4502,'수질관리'),('typejob46',4601,'도시계획'),('typejob46',4602,'교통'),('typejob47',4701,'건설금융·재무'),('typejob47',4702,'건설기획'),
('typejob48',4801,'건설정보처리'),('typejob48',4802,'정보통신'),('typejob49',4901,'전기설비'),('typejob49',4902,'전기공사'),('typejob57',5701,'품질관리'),('typejob57',5702,'시험·검사'),
('studyplace',1,'서울교육장'),('studyplace',2,'부산교육장'),('studyplace',3,'대전교육장'),
('cert',1,'건설공정관리사'),('cert',2,'BIM운용전문가'),('certgrade',1,'1급'),('certgrade',2,'2급'),
('bldgcat',1,'주거시설'),('bldgcat',2,'업무시설'),('bldgcat',3,'공장시설'),
('jobposition',1,'사원'),('jobposition',2,'대리'),('jobposition',3,'과장'),('jobposition',4,'차장'),('jobposition',5,'부장'),('jobposition',6,'임원'),('jobposition',8,'계약직'),('jobposition',9,'대표이사'),
('job',1,'설계'),('job',2,'시공'),('job',3,'감리'),('job',4,'유지관리'),
('astype',1,'정회원'),('astype',2,'준회원'),('astype',3,'특별회원'),
('asctg',1,'종합건설'),('asctg',2,'전문건설'),('asctg',3,'엔지니어링'),('asctg',4,'공공기관'),
('askey',1,'토목'),('askey',2,'건축'),('askey',3,'플랜트'),('askey',4,'환경'),
('mjtype',1,'교육담당'),('mjtype',2,'회비담당'),('mjtype',3,'계산서담당'),
('slevel',1,'고졸'),('slevel',2,'전문대졸'),('slevel',3,'대졸'),
('userstatus',0,'정지'),('userstatus',1,'정상'),('userstatus',9,'탈퇴'),('leavestatus',1,'탈퇴신청'),('leavestatus',2,'탈퇴완료'),
('asstatus',0,'휴면'),('asstatus',1,'정상'),('asstatus',9,'탈퇴'),
('cshape',0,'집체교육'),('cshape',1,'온라인교육'),('cshape',2,'혼합교육'),
('lstatus',0,'신청'),('lstatus',1,'수강확정'),('lstatus',2,'승인대기'),('lstatus',3,'보류'),('lstatus',4,'입금대기'),('lstatus',5,'신청취소'),('lstatus',6,'대기자'),('lstatus',8,'환불취소'),('lstatus',9,'관리자취소'),
('pstatus',0,'결제전'),('pstatus',1,'결제완료'),('pstatus',2,'가상계좌발급'),('pstatus',4,'무통장입금대기'),('pstatus',8,'결제취소'),('pstatus',9,'환불완료'),('pstatus',21,'입금요청'),
('pstatus',22,'입금대기'),('pstatus',41,'입금취소'),('pstatus',42,'신청취소'),('pstatus',52,'미입금자동취소'),('pstatus',53,'대기자입금요청'),('pstatus',66,'삭제'),
('rstatus',0,'정상'),('rstatus',1,'부분환불'),('rstatus',2,'전액환불'),('rfdstatus',0,'환불요청'),('rfdstatus',1,'환불완료'),('rfdstatus',2,'환불반려'),
('ptype',1,'신용카드'),('ptype',2,'계좌이체'),('ptype',3,'무통장입금'),('ptype',4,'가상계좌'),
('iptype',0,'강좌'),('iptype',1,'자격시험'),('iptype',2,'교재'),
('exstatus',0,'준비'),('exstatus',1,'접수중'),('exstatus',2,'접수마감'),('exstatus',3,'시험완료'),('exstatus',4,'결과발표'),
('estate',0,'미응시'),('estate',1,'응시중'),('estate',2,'응시완료'),('sdstate',0,'미제출'),('sdstate',1,'제출'),('sdstate',2,'평가완료'),
('istatus',0,'결석'),('istatus',1,'출석'),('istatus',2,'지각'),('rstype',0,'과정설문'),('rstype',1,'강사설문'),
('dvrcode',1,'CJ대한통운'),('dvrcode',2,'우체국택배'),('dvrcode',3,'한진택배');
update comcode set corder = ccode;
update comcode set isuse = 0, refcode = if(ccode = 9, '9', null) where cgroup = 'jobposition' and ccode in (8, 9);

-- menus (usertype 99 system admin, 90 admin, 96/97 sub-admins, 81 company-site admin, 11 teacher)
insert into menu (mname, murl) values
('학습자관리','/user/users'),('교강사관리','/user/professors'),('운영자관리','/user/admins'),('탈퇴회원','/user/LeaveHistory'),('회원사관리','/user/assigns'),
('수강등록','/croom/lectreg'),('수강신청관리','/croom/lectcms'),('자격시험관리','/croom/certs'),('자격취득자','/croom/cddlist'),('성적처리(전체)','/croom/gradeall'),
('성적관리','/croom/grades'),('출석일정','/croom/attscds'),('집합교육결석관리','/croom/attoffs'),('결제관리','/croom/pay'),('계산서요청','/croom/tax'),
('교재배송','/croom/deliveries'),('인원신청(격려금)','/croom/encourages'),('격려금설정','/croom/encourageset'),('설문현황','/croom/rss'),('B2B교육신청','/croom/edub2bs'),
('접속통계','/data/accesses'),('매출통계','/data/sales'),('학습통계','/data/learns'),('회원사별학습현황','/data/learnassigns'),('교육비지출','/data/fees'),
('게시판관리','/cc/bms'),('엑셀다운로드이력','/cc/exelboard'),('홈페이지게시판','/cc/homes'),('구인구직게시판','/cc/homesemployess'),('강의실게시판','/cc/rooms'),
('이메일발송','/cc/emails'),('받은쪽지','/cc/memos'),('보낸쪽지','/cc/memosends'),('문자발송','/cc/talks'),('내정보수정','/user/editinfo'),('비밀번호변경','/user/pwchange');
update menu set usertype = 90, morder = mnno;
insert into menu (usertype, mname, murl, morder) select 99, mname, murl, morder from menu where usertype = 90 order by morder;
insert into menu (usertype, mname, murl, morder) select 96, mname, murl, morder from menu where usertype = 90 and find_in_set(murl,
 '/user/users,/croom/lectcms,/croom/gradeall,/croom/grades,/croom/attscds,/croom/attoffs,/croom/pay,/croom/deliveries,/croom/rss,/cc/homes,/cc/rooms,/cc/memos,/cc/memosends,/user/editinfo,/user/pwchange') order by morder;
insert into menu (usertype, mname, murl, morder) select 97, mname, murl, morder from menu where usertype = 90 and find_in_set(murl, '/croom/gradeall,/cc/memos,/user/editinfo,/user/pwchange') order by morder;
insert into menu (usertype, mname, murl, morder) select 11, mname, murl, morder from menu where usertype = 90 and find_in_set(murl, '/croom/grades,/cc/rooms,/cc/memos,/cc/memosends,/user/editinfo,/user/pwchange') order by morder;
insert into menu (usertype, mname, murl, morder) select 81, mname, murl, morder from menu where usertype = 90 and find_in_set(murl, '/user/users,/data/learnassigns,/cc/homes,/cc/memos,/cc/memosends,/user/editinfo,/user/pwchange') order by morder;
insert into menu (usertype, mname, murl, morder) values (81, '회사정보', '/user/asv', 5);

-- the system admin (password admin1234, salt$PBKDF2-SHA256 in base64)
insert into users (userid, pwd, username, usertype, status) values ('admin', '2c3A4OrlribAS56xLTIfSg==$FsTzw0cZHxhUaCHf7B+NxkiraVQVDArJYUQrFMcu5+Q=', '시스템관리자', 99, 1);
