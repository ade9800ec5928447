set @y = year(now());
insert into term (tmno, tyear, tseq, tmname) values (500, @y, 1, '통계1기');
insert into cg (cgno, pcgno, cgname) values (500, null, '건설경영'), (501, 500, '원가관리');
insert into cm (cmno, pcmno, tmno, cgno, cname, classno, cshape, ismaster, sdate, edate, infee, outfee, studytime, studyplace) values
(500, null, 500, 501, '원가관리실무', 0, 0, 1, null, null, 0, 0, 0, null), (501, 500, 500, 501, '원가관리실무', 1, 1, 0, makedate(@y, 60), makedate(@y, 62), 300000, 400000, 16, 1),
(502, 500, 500, 501, '원가관리실무', 2, 2, 0, makedate(@y, 90), makedate(@y, 92), 300000, 400000, 16, 2);
insert into assign (asno, asname, asctg, isjoin) values (500, '하늘건설', 1, 1), (501, '바다엔지니어링', 3, 0), (502, '솔빛산업', null, 1);
insert into users (userno, userid, username, usertype, asno, depart, ccposition, mobile, email) values
(500, 'h8gaon', '오하늘', 1, 500, '공무팀', 1, '010-5000-0001', 'ga@ex.kr'), (501, 'h8narae', '유바다', 1, 501, '설계팀', 3, '010-5000-0002', 'na@ex.kr'),
(502, 'h8dasom', '남솔빛', 1, 502, '현장팀', 8, '010-5000-0003', 'da@ex.kr'), (503, 'h8prof1', '최강사', 11, null, null, null, null, null),
(504, 'h8site', '정사이트', 81, 500, null, null, null, null), (505, 'h8prof2', '한교수', 11, null, null, null, null, null);
update users u join users a on a.userid = 'admin' set u.pwd = a.pwd where u.userno = 504;
insert into cmpr (cmno, userno, ismaster) values (501, 503, 1), (501, 505, 0);
insert into cmcalc values (501, 100000, 200000, 30000, 20000, 10000, 50000, 5000, 40, '문담당');
insert into lect (lectno, cmno, userno, asno, payno, status, iscomplete, attrate, isrebate, isdorm) values
(500, 501, 500, 500, 500, 1, 1, 95, 1, 0), (501, 501, 501, 501, 501, 1, 0, 40, 0, 1), (502, 502, 502, 502, 502, 1, 1, 90, 0, 1), (503, 502, 500, 500, 503, 8, 0, 0, 0, 0);
insert into pay (payno, userno, asno, payamt, pstatus, payoktime) values
(500, 500, 500, 300000, 1, makedate(@y, 41)), (501, 501, 501, 400000, 1, makedate(@y, 64)), (502, 502, 502, 300000, 1, makedate(@y, 79)), (503, 500, 500, 300000, 9, makedate(@y, 15));
insert into payitem (piino, payno, itemno, amt) values
(500, 500, 501, 300000), (501, 501, 501, 400000), (502, 502, 502, 300000), (503, 503, 502, 300000);
insert into payrfd (rfdno, payno, piino, rstatus, refundamt, cdt) values (500, 503, 503, 1, 300000, makedate(@y, 95));
insert into pagelog (plno, userno, purl) values (500, 500, '/cc/homer?longval=508');
insert into authlog (alno, userno, authdata, uno) values (500, 504, '권한부여', 1);
insert into authlog (alno, userno, authdata, uno) select 500 + seq, 504, '권한변경', 1 from seq_1_to_20;
insert into actlog (alno, logtype, logdata, userno, uno) values (500, 20, '회사정보조회', 500, 504);
