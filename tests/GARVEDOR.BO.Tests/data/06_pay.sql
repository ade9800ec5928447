use garvedor;
insert into assign (asno, asname, ceoname, brno) values (300, '삼백건설', '백대표', '3000000001');
insert into users (userno, userid, username, asno, userpno, mobile) select 300 + seq, concat('pay', 300 + seq),
 elt(seq + 1, '김결제', '이입금', '박부분', '최전액', '정요청', '한시험', '오교재'), 300, concat('80010', seq, '-1'), concat('010-3000-000', seq) from seq_0_to_6;
insert into term (tmno, tyear, tseq, tmname) values (300, year(now()), 1, '결제학기');
insert into cg (cgno, pcgno, cgname) values (300, null, '건설기술교육'), (301, 300, '계속교육');
insert into cm (cmno, tmno, cgno, cname, sdate, edate) values (300, 300, 301, '결제시험과정', curdate(), curdate() + interval 5 day);
insert into pay (payno, userno, asno, payamt, refundamt, pstatus, rstatus, ptype, payoktime) values (300,300,300,100000,0,1,0,1,now()),(301,301,300,100000,0,21,0,3,null),
 (302,301,300,100000,0,22,0,3,null),(303,302,300,150000,50000,1,1,2,now()),(304,303,300,100000,100000,9,2,1,now()),(305,304,300,100000,0,1,0,1,now()),
 (306,305,300,50000,0,1,0,1,now()),(307,306,300,30000,0,1,0,1,now());
update pay set tbankuser = '입금자' where payno between 300 and 399;
insert into payitem (piino, payno, itemno, itemname, amt, rstatus, studyplace, cmistudyplace) select seq, seq, 300, '결제시험과정', 100000, seq = 304, 1, 2 from seq_300_to_305;
insert into payitem (piino, payno, iptype, itemname, amt, rstatus) values (306,306,1,'건설공정관리사 1급 시험',50000,0),(307,307,2,'공정관리 교재',30000,0),(308,303,2,'환불교재',50000,1);
insert into lect (lectno, cmno, userno, asno, payno, status, iscomplete, isrebate, typeman, typeedu, typegrade, typejob, typejobitem, studyplace, estart, eend)
 select payno, 300, userno, 300, payno, 1, 1, 1, 1, 2, 3, 41, 4102, '1', curdate(), curdate() + interval 5 day from pay where payno between 300 and 305;
insert into payrfd (rfdno, payno, piino, rstatus, refundamt, reason, rbank, rbankaccnum, rbankuser, fgnor, fgnob) values
 (300,303,308,1,50000,'교재 반품','국민','300-01','박부분',null,null),(301,304,304,1,100000,'수강 취소','신한','300-02','최전액',null,null),
 (302,305,305,0,100000,'일정 변경','우리','300-03','정요청',300,301);
insert into files (fno, fgno, orgname) values (300, 300, '환불신청서.pdf'), (301, 301, '통장사본.jpg');
insert into paytax (taxno, payno, asname, ceoname, asaddr, brno, btype, bkind, manname, telno, email, isreceipt, taxamt, taxdatereq, taxdate, realtaxdate, status) values
 (300,300,'삼백건설','백대표','서울 중구','3000000001','건설업','토목','계산담당','02-300-0300','tax300@ex.kr',1,100000,curdate(),curdate(),curdate(),1);
insert into exam (exno, ename) values (300, '건설공정관리사 1급 시험');
insert into examuser (euno, exno, userno, payno, pstatus) values (300, 300, 305, 306, 1);
insert into paydvr (payno, isdvr, dvrcode, dvrno, rcvname, post, addr1, addr2) values (307, 1, 1, '3000300', '오수령', '04500', '서울 중구', '3층');
