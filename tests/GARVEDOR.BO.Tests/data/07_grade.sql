use garvedor;
set @p = (select pwd from users where userid = 'admin'),@d = curdate();
insert into term values (400,2026,7,'2026년 7기');
insert into cg (cgno,pcgno,cgname) values (400,null,'품질교육'),(401,400,'품질실무');
insert into cm (cmno,tmno,cgno,cname,cshape,sdate,edate,studytime) values (400,400,401,'혼합품질실무',2,'2026-03-02','2026-03-20',35);
insert into cmev values (400,80,60,20,50,30);
insert into assign (asno,asname,ceoname,brno,eino,btype,bkind,adr1,adr2) values (400,'한빛건설','강대표','4000000400','400-40-00400','건설업','토목','서울 중구','4층');
insert into assignman (amno,asno,mjtype,mname,mobile) values (400,400,1,'오담당','010-4000-0499');
insert into users (userno,userid,pwd,username,usertype,asno,userpno,mobile,email,uduty,slevel,ccposition) values
(400,'h7park',@p,'박수강',1,400,'800101-1000400','010-4000-0400','a@t.kr','과장',3,3),
(401,'h7lee',@p,'이수강',1,400,'810101-1000401','010-4000-0401','b@t.kr','대리',2,2),
(402,'h7choi',@p,'최수강',1,400,'820101-1000402','010-4000-0402','c@t.kr','사원',1,1);
insert into users (userno,userid,pwd,username,usertype) values (403,'h7prof',@p,'정강사',11),(404,'h7sub',@p,'한서브',97);
insert into pay (payno,userno,payamt,tbank,tbankaccnum,tbankuser) values
(400,400,300000,'국민은행','400-01','한빛건설'),(401,401,300000,'국민은행','400-02','한빛건설'),(402,402,300000,'우리은행','400-03','한빛건설');
insert into paytax (taxno,payno,email) values (400,400,'tax@t.kr'),(401,401,'tax@t.kr'),(402,402,'tax@t.kr');
insert into cminning values (400,400,1,'온라인 이론',1,0,null,null,null),(401,400,2,'집합 실습',0,1,1,'2026-03-16 09:00','2026-03-16 18:00'),
(402,400,3,'집합 평가',0,0,1,@d + interval 9 hour,@d + interval 18 hour);
insert into cminningscd values (400,400,401,'실습 1차',1,'2026-03-16 09:00','2026-03-16 18:00');
insert into lect (lectno,cmno,userno,asno,payno,status,iscomplete,completeno,attrate,tpoint,isrebate,typeman,typeedu,typegrade,typejob,typejobitem,studyplace,association) values
(400,400,400,400,400,1,1,'제2026-001호',100,85,1,1,2,2,57,5701,'1','협회'),
(401,400,401,400,401,1,1,'제2026-002호',90,72,0,2,1,1,57,5702,'1','협회'),
(402,400,402,400,402,1,0,null,60,40,1,3,3,3,44,4401,'1','협회');
insert into lectinning (lectno,cmino,istatus,attdt) values (400,401,1,'2026-03-16 09:00'),(401,401,1,'2026-03-17 09:05'),(402,401,1,'2026-03-16 09:10'),
(400,402,1,@d + interval 9 hour),(401,402,2,@d + interval 10 hour),(402,402,0,null);
insert into files (fno,fgno,orgname) values (400,400,'양식.hwp'),(401,401,'교육장약도.pdf');
insert into lectinningpage (lectno,cmino,isscd,title,fgno) values (400,401,0,'교육장 안내',401),(400,401,1,'실습 일정표',null);
insert into cmex values (400,400,0,'품질 진행평가',null,null),(401,400,1,'품질 최종평가',null,null);
insert into lectex values (400,400,2,90,'2026-03-10 10:00','2026-03-10 10:40','10.0.4.1',0),(401,400,2,70,'2026-03-10 11:00','2026-03-10 11:30','10.0.4.2',0),
(400,401,2,88,'2026-03-19 10:00','2026-03-19 10:50','10.0.4.1',0),(402,401,2,35,'2026-03-19 10:00','2026-03-19 10:20','10.0.4.3',1);
insert into cmsd values (400,400,0,'품질계획서 작성',null,null,null,400),(401,400,1,'품질사고 토론',null,null,null,null);
insert into lectsd (lectno,sdno,sdstate,cpoint,feedback,copyrate,isproduct,submittime,submitip,checktime,checkip) values
(400,400,2,80,'잘함',5,1,'2026-03-12 20:00','10.0.4.1','2026-03-13 10:00','10.0.0.1'),(401,400,2,70,'보완',12,1,'2026-03-12 21:00','10.0.4.2','2026-03-13 10:10','10.0.0.1');
insert into lectsd (lectno,sdno,isproduct) values (400,401,1),(400,401,1),(400,401,1),(401,401,1);
insert into rsc values (400,'과정 만족도 설문');
insert into rscq values (400,400,1,'만족하십니까?',0),(401,400,2,'도움이 된 부분은?',1),(402,400,3,'건의사항',2);
insert into rscqi values (400,400,1,'매우만족'),(401,400,2,'만족'),(403,401,1,'이론'),(404,401,2,'실습'),(405,401,3,'사례');
insert into cmrs values (400,400,400,0,null,null,null),(401,400,400,1,403,null,null);
insert into lectrs (lectno,rsno,rscqno,atext) values (400,400,400,'401'),(400,400,401,'403,405'),(400,400,402,'실습 확대'),(401,400,400,'400'),(401,400,401,'404'),(401,400,402,'없음');
