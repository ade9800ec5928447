insert into assign (asno, asname, issite) values (600, '한빛건설', 1);
insert into users (userno, userid, username, usertype, asno) values
(600, 'h9teacher', '구강사', 11, null),
(601, 'h9site', '한사이트', 81, 600),
(602, 'h9learn', '나학습', 1, 600),
(603, 'h9admin', '조운영', 90, null);
update users u join users a on a.userid = 'admin' set u.pwd = a.pwd where u.userno between 600 and 699;
insert into term (tmno, tyear, tseq, tmname) values (600, 2030, 1, '2030년 1기');
insert into cm (cmno, tmno, cname, classno) values (600, 600, '건축시공실무', 1), (601, 600, '토질역학기초', 2);
insert into cmpr (cmno, userno) values (600, 600);
insert into boardmaster (bmno, bmname, bmposition, isdefault, asno, isuseopening) values
(13, '구인구직', 0, 2, null, 1), (600, '공지사항H', 0, 0, null, 1), (601, '자유게시판H', 0, 2, null, 0),
(602, '한빛게시판', 0, 3, 600, 0), (603, '강의실질문', 1, 0, null, 0);
insert into boardmasteropening (opno, bmno, opname, oporder) values (600, 600, '일반공지', 1), (601, 600, '긴급공지', 2), (602, 13, '구인', 1), (603, 13, '구직', 2);
insert into files (fno, fgno, orgname, savename, fsize) values (600, 600, '교육일정.pdf', 'h9a.pdf', 1200);
insert into board (bno, bmno, opno, pbno, asno, cmno, uno, title, issecr, fgno) values
(600, 600, 600, null, 600, null, 602, '교육일정문의', 1, 600),
(601, 600, 600, 600, 600, null, 1, 'RE: 교육일정문의', 1, null),
(602, 601, null, null, 600, null, 602, '수료증재발급', 0, null),
(603, 602, null, null, 600, null, 601, '한빛사내공지', 0, null),
(604, 13, 602, null, 600, null, 601, '현장기사모집', 0, null),
(605, 13, 603, null, null, null, 602, '구직합니다', 0, null),
(606, 603, null, null, null, 600, 602, '과제제출질문', 0, null),
(607, 603, null, 606, null, 600, 600, 'RE: 과제제출질문', 0, null),
(608, 603, null, null, null, 601, 602, '출석문의', 0, null),
(609, 603, null, null, null, 600, 602, '강의자료요청', 0, null);
insert into boardcmt (bcno, bno, uno, content) values (600, 600, 1, '확인했습니다'), (601, 600, 602, '감사합니다'), (602, 602, 1, '처리중'), (603, 606, 600, '답변완료');
insert into emailsend (esno, title, sendemail, sendname, rcvcount, uno) values (600, '6월 교육안내메일', 'edu@h9.kr', '교육팀', 2, 1);
insert into memo (mno, pmno, sno, mtype, title, content) values
(600, null, 1, 0, '교재수령안내', '교재를 받으세요'), (601, null, 603, 0, '수강확인요청', '확인 부탁드립니다'), (602, null, 1, 1, '교육일문자', '내일 교육입니다');
insert into memouser (mno, userno, readdt) values (600, 602, '2030-01-02 10:00:00'), (600, 601, null), (601, 1, null), (602, 602, null);
insert into excellog (elno, userno, userip, exname, reason, cdt) values (600, 603, '10.0.0.9', '신청자명단H9', '출석확인', '2029-05-01 09:00:00');
