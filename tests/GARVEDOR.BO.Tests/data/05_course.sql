-- courses, applications, exams, B2B (keys 200-299)
insert into term (tmno, tyear, tseq, tmname) values (200, year(now()), 1, '올해 1기'), (201, year(now()), 2, '올해 2기');
insert into cg (cgno, pcgno, cgname, issecond) values (200, null, '건설관리', 0), (201, 200, '공정관리', 1), (202, 200, '품질실무', 0);
insert into cm (cmno, tmno, cgno, cname, classno, cshape, sstime, setime, sdate, edate, lectcount) values
(200, 200, 201, '공정관리실무', 1, 0, now() - interval 9 day, now() + interval 9 day, now() + interval 15 day, now() + interval 20 day, 99),
(201, 200, 202, '품질관리온라인', 1, 1, now() - interval 5 day, now() + interval 5 day, now() + interval 7 day, now() + interval 37 day, 0),
(202, 201, 201, '공정혼합과정', 2, 2, now() - interval 3 day, now() + interval 20 day, now() + interval 25 day, now() + interval 40 day, 0);
insert into assign (asno, ascode, asname, brno, issite, sitename, fgnobno) values (200, 2001, '한빛건설', '1234567890', 1, '한빛교육원', 200), (201, 2002, '세움엔지니어링', '2234567890', 0, null, null);
insert into users (userno, userid, username, asno, mobile, telno, email, uduty) values
(200, 'h5kim', '김수강', 200, '010-2000-0001', '02-101', 'kim@hb.kr', '대리'), (201, 'h5lee', '이입금', 200, '010-2000-0002', '02-102', 'lee@hb.kr', '과장'),
(202, 'h5park', '박완료', 201, '010-2000-0003', '02-103', 'park@se.kr', '차장'), (203, 'h5choi', '최대기', 201, '010-2000-0004', null, null, null),
(204, 'h5jung', '정대기', 200, '010-2000-0005', null, null, null), (205, 'h5kang', '강합격', 200, '010-2000-0006', '02-104', 'kang@hb.kr', '부장'),
(206, 'h5yoon', '윤가상', 201, null, null, null, null), (207, 'h5jang', '장무통', 201, null, null, null, null), (208, 'h5lim', '임취소', 200, null, null, null, null);
insert into pay (payno, userno, pstatus, cdt) values (200, 200, 21, now()), (201, 201, 22, now()), (202, 202, 1, now()), (203, 203, 53, now() - interval 3 day), (204, 204, 53, now()), (205, 205, 1, now());
insert into pay (payno, userno, pstatus, payamt) values (209, 205, 1, 50000);
insert into payitem (payno, iptype, itemno, itemname, amt) values (209, 1, 200, '자격시험 응시료', 50000);
insert into lect (lectno, cmno, userno, asno, payno, status, isready, attrate, isrebate, typeman, typeedu, typegrade, typejob, estart) values
(200, 200, 200, 200, 200, 0, 0, 0, 1, 1, 2, 3, 40, now()), (201, 200, 201, 200, 201, 4, 0, 0, 0, 2, 1, 1, 41, now()),
(202, 200, 202, 201, 202, 1, 0, 90, 0, 1, 1, 2, 44, now()), (203, 200, 203, 201, 203, 6, 1, 0, 0, 3, 2, 4, 57, now()),
(204, 200, 204, 200, 204, 6, 1, 0, 0, 1, 2, 1, 40, now()), (205, 200, 205, 200, 205, 1, 0, 60, 1, 1, 3, 3, 42, now());
insert into files (fno, fgno, orgname) values (200, 200, '사업자등록증.pdf'), (201, 201, '시험안내.pdf'), (202, 202, '교육요청서.hwp');
insert into exam (exno, ename, cert, certgrade, cgno, edate, examplace, status, fgno) values (200, '공정관리사 1급 정기시험', 1, 1, 201, now() - interval 30 day, '서울교육장', 4, 201);
insert into examuser (euno, exno, userno, pstatus, ispass, point, certno, certdate, payno) values
(200, 200, 205, 1, 1, 85, 'C-2001', curdate(), 209), (201, 200, 206, 2, 0, null, null, null, null), (202, 200, 207, 4, 0, null, null, null, null), (203, 200, 208, 8, 0, null, null, null, null);
insert into examuserrenew (eurno, exno, userno, certno, renewdate, isprint) values (200, 200, 205, 'C-2001-R', curdate(), 1);
insert into scdlect (slno, lectno) values (200, 205);
insert into edub2b (eduno, asname, mname, mobile, email, title, content, fgno) values (200, '세움엔지니어링', '오담당', '010-2000-0010', 'oh@se.kr', '현장 공정관리 위탁교육 요청', '30명 규모 집체교육', 202);
