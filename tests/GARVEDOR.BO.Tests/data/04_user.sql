use garvedor;
insert into assign (asno, ascode, asname, ceoname, brno, grno, astype, asctg, askey, btype, bkind, post, adr1, adr2, telno, email, isjoin, joindate, joinprice, status,
 issite, sitename, siteurl, sitelogo, fgnobno, fgnobank, salesamount, mcount) values
(100, 101, '가온건설', '김가온', '1234567890', '1101111234567', 1, 1, 2, '건설', '종합건설업', '06236', '서울시 강남구 테헤란로 101', '5층', '02-555-0101', 'gaon@example.com', 1, '2019-03-01', 500000, 1,
 1, '가온건설 교육센터', 'http://gaon.example.com', 102, 100, 101, 5000000000, 120),
(101, 102, '누리엔지니어링', '이누리', '2345678901', '1201112345678', 2, 3, 1, '서비스', '엔지니어링업', '34126', '대전시 유성구 대학로 102', '2층', '042-555-0102', 'nuri@example.com', 1, '2021-07-15', 300000, 1,
 0, null, null, null, null, null, 800000000, 35);
insert into assignman (amno, asno, mjtype, depart, mname, position, telno, mobile, email, post2, adr2) values
(100, 100, 1, '인사팀', '박담당', '과장', '02-555-0111', '010-5555-0111', 'park@example.com', '06236', '서울시 강남구 테헤란로 101 5층'),
(101, 101, 2, '총무팀', '최담당', '대리', '042-555-0112', '010-5555-0112', 'choi@example.com', '34126', '대전시 유성구 대학로 102 2층');
insert into assignfee (afno, asno, fyear, fnprice, fnstatus, paydate, memo, uno) values
(100, 100, year(now()), 500000, 1, concat(year(now()), '-02-10'), '올해 회비', 104), (101, 100, year(now()) - 1, 500000, 1, concat(year(now()) - 1, '-02-11'), '작년 회비', 104);
insert into files (fno, fgno, orgname, savename, fsize) values
(100, 100, '사업자등록증.pdf', 'f100.pdf', 1000), (101, 101, '통장사본.pdf', 'f101.pdf', 1000), (102, 102, '가온로고.png', 'f102.png', 500), (103, 103, '교수사진.jpg', 'f103.jpg', 800);
insert into users (userno, userid, pwd, username, usertype, asno, status, mobile, email, telno, depart, ccposition, ccjob, bldgcat, fgnoprofile) values
(100, 'u4learn', 'ac9689e2272427085e35b9d3e3e8bed88cb3434828b43b86fc0596cad4c6e270', '한학습', 1, 100, 1, '010-1234-5678', 'han@example.com', '02-555-0120', '공무팀', 3, 2, 1, null),
(101, 'u4learn2', 'ac9689e2272427085e35b9d3e3e8bed88cb3434828b43b86fc0596cad4c6e270', '오학습', 1, 101, 1, '010-2222-3333', 'oh@example.com', null, '설계팀', 2, 1, 2, null),
(102, 'u4prof', 'ac9689e2272427085e35b9d3e3e8bed88cb3434828b43b86fc0596cad4c6e270', '정교수', 11, null, 1, '010-3333-4444', 'jung@example.com', null, '건설공학과', 9, 3, null, 103),
(103, 'u4site', 'ac9689e2272427085e35b9d3e3e8bed88cb3434828b43b86fc0596cad4c6e270', '유사이트', 81, 100, 1, '010-4444-5555', 'yoo@example.com', null, '인사팀', 3, null, null, null),
(104, 'u4admin', 'ac9689e2272427085e35b9d3e3e8bed88cb3434828b43b86fc0596cad4c6e270', '문관리', 90, null, 1, '010-5555-6666', 'moon@example.com', null, '교육운영팀', null, null, null, null),
(105, 'u4leave', 'ac9689e2272427085e35b9d3e3e8bed88cb3434828b43b86fc0596cad4c6e270', '탈퇴자', 1, 101, 9, '010-6666-7777', 'out@example.com', null, null, null, null, null, null);
insert into userleave (ulno, userno, leavestatus, leavereason, leavedt) values (100, 105, 2, '이직으로 탈퇴', '2024-05-02 10:00:00');
insert into councel (cno, userno, content, uno) values (100, 100, '승급교육 일정 상담', 104), (101, 102, '강의 일정 협의', 104);
insert into term (tmno, tyear, tseq, tmname) values (100, year(now()), 1, concat(year(now()), '년 1기'));
insert into cm (cmno, tmno, cname, classno, cshape, status, ismaster, isdel, sdate, edate) values
(100, 100, '건설공정관리 실무', 1, 0, 1, 0, 0, concat(year(now()), '-03-02'), concat(year(now()), '-03-06'));
insert into cmpr (cmno, userno, ismaster) values (100, 102, 1);
insert into lect (lectno, cmno, userno, asno, status, iscomplete, attrate) values (100, 100, 100, 100, 1, 1, 100);
