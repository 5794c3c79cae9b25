-- Case-exchange forum tables (in the supervision database); the forum's own SQL reads and writes them.
CREATE SEQUENCE SEQ_LUNTAN_LW_ID START WITH 100;
CREATE SEQUENCE SEQ_LUNTAN_RID START WITH 100;
CREATE TABLE t_luntan_leave_type (type_name varchar(20));
CREATE TABLE t_luntan_leave_word (lid int primary key, leave_word_name varchar(200), author varchar(50), leave_time datetime, typeid int, hits int, top varchar(1), jh varchar(1), name varchar(50), unit varchar(100), post varchar(100), leave_word_content text);
CREATE TABLE t_luntan_restore (rid int primary key, leave_word_id int, restore_user varchar(50), restore_time datetime, restore_name varchar(50), unit varchar(100), post varchar(100), restore_content text);
INSERT INTO t_luntan_leave_type VALUES ('办案体会'),('案管分析'),('案件总结'),('案件剖析'),('忏悔实录'),('警示教育');
INSERT INTO t_luntan_leave_word VALUES (1,'谈话技巧体会','admin','2024-03-01 10:00:00',0,5,'0','0','管理员','市纪委','科员','谈话前要充分准备。'),(2,'年度案件总结','admin','2024-03-02 10:00:00',2,1,'0','0','管理员','市纪委','科员','全年办结案件12件。');
