insert into assign (asno, ascode, asname, ceoname, brno, grno, astype, asctg, askey, bkind, post, adr1, telno, email, isjoin, joindate, joinprice, status,
 issite, sitename, siteurl, sitelogo, fgnobno, fgnobank, salesamount, mcount) values
(100, 101, '가온건설', '김가온', '1234567890', '1101111234567', 1, 1, 2, '종합건설업', '06236', '서울 101', '02-555-0101', 'g@a.kr', 1, '2019-03-01', 500000, 1,
 1, '가온건설 교육센터', 'gaon.kr', 102, 100, 101, 5000000000, 120),
(101, 102, '누리엔지니어링', '이누리', '2345678901', '1201112345678', 2, 3, 1, '엔지니어링업', '34126', '대전 102', '042-555-0102', 'n@a.kr', 1, '2021-07-15', 300000, 1,
 0, null, null, null, null, null, 800000000, 35);
insert into assignman (amno, asno, mjtype, depart, mname, position, telno, mobile, email, post2, adr2) values
(100, 100, 1, '인사팀', '박담당', '과장', '02-555-0111', '010-5555-0111', 'p@a.kr', '06236', '서울 101 5층'),
(101, 101, 2, '총무팀', '최담당', '대리', '042-555-0112', '010-5555-0112', 'c@a.kr', '34126', '대전 102 2층');
insert into assignfee (afno, asno, fyear, fnprice, fnstatus, paydate, memo, uno) values
(100, 100, year(now()), 500000, 1, concat(year(now()), '-02-10'), '올해 회비', 104), (101, 100, year(now()) - 1, 500000, 1, concat(year(now()) - 1, '-02-11'), '작년 회비', 104);
insert into files (fno, fgno, orgname, savename) values
(100, 100, '사업자등록증.pdf', 'f100.pdf'), (101, 101, '통장사본.pdf', 'f101.pdf'), (102, 102, '가온로고.png', 'f102.png'), (103, 103, '교수사진.jpg', 'f103.jpg');
insert into users (userno, userid, username, usertype, asno, status, mobile, depart, ccposition, ccjob, bldgcat, fgnoprofile) values
(100, 'u4learn', '한학습', 1, 100, 1, '010-1234-5678', '공무팀', 3, 2, 1, null),
(101, 'u4learn2', '오학습', 1, 101, 1, '010-2222-3333', '설계팀', 2, 1, 2, null),
(102, 'u4prof', '정교수', 11, null, 1, '010-3333-4444', '건설공학과', 9, 3, null, 103),
(103, 'u4site', '유사이트', 81, 100, 1, '010-4444-5555', '인사팀', 3, null, null, null),
(104, 'u4admin', '문관리', 90, null, 1, '010-5555-6666', '교육운영팀', null, null, null, null),
(105, 'u4leave', '탈퇴자', 1, 101, 9, '010-6666-7777', null, null, null, null, null);
update users u join users a on a.userid = 'admin' set u.pwd = a.pwd where u.userno between 100 and 199;
insert into userleave (ulno, userno, leavestatus, leavereason, leavedt) values (100, 105, 2, '이직으로 탈퇴', '2024-05-02 10:00:00');
insert into councel (cno, userno, content, uno) values (100, 100, '승급교육 일정 상담', 104);
insert into term (tmno, tyear, tseq, tmname) values (100, year(now()), 1, concat(year(now()), '년 1기'));
insert into cm (cmno, tmno, cname, classno, cshape, status, ismaster, isdel, sdate, edate) values
(100, 100, '건설공정관리 실무', 1, 0, 1, 0, 0, concat(year(now()), '-03-02'), concat(year(now()), '-03-06'));
insert into cmpr (cmno, userno, ismaster) values (100, 102, 1);
insert into lect (lectno, cmno, userno, asno, status, iscomplete, attrate) values (100, 100, 100, 100, 1, 1, 100);
