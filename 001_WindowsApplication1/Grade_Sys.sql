-- Grade_Sys: the tables and stored procedures behind the grade report (PostgreSQL dialect).
-- Each procedure is a function whose OUT parameters are listed in the order that Buessiness
-- reads them; the SQL Server stand-in (stubs/SqlServer) calls them as SELECT * FROM proc(...).

CREATE TABLE school (
    schno int PRIMARY KEY,
    schname varchar(30) NOT NULL
);

CREATE TABLE department (
    dno int PRIMARY KEY,
    dname varchar(30) NOT NULL
);

CREATE TABLE teacher (
    tno int PRIMARY KEY,
    tname varchar(20) NOT NULL,
    dno int NOT NULL REFERENCES department,
    xb smallint NOT NULL,
    zc varchar(20),
    degree varchar(20)
);

CREATE TABLE course (
    cno int PRIMARY KEY,
    cname varchar(50) NOT NULL
);

CREATE TABLE class (
    bno int PRIMARY KEY,
    bname varchar(30) NOT NULL,
    zy varchar(40),
    nj varchar(20),
    schno int NOT NULL REFERENCES school
);

-- A course taught by a teacher to a class in a term, with the counts kept for it.
CREATE TABLE sendcourse (
    id int PRIMARY KEY,
    cno int NOT NULL REFERENCES course,
    tno int NOT NULL REFERENCES teacher,
    bno int NOT NULL REFERENCES class,
    skxq varchar(10),
    sktime int,
    skxqn varchar(30),
    zt int, stunum int, yy int, wy int,
    ztbk int, stunumbk int, yybk int, wybk int,
    ztqk int, stunumqk int, yyqk int, wyqk int
);

-- The weights (percent) of the final exam, the usual work and the practical work.
CREATE TABLE coursecheck (
    cno int REFERENCES course,
    bno int REFERENCES class,
    percent_qm int NOT NULL,
    percent_ps int NOT NULL,
    percent_sj int NOT NULL,
    PRIMARY KEY (cno, bno)
);

-- The exam paper of a course and class, set by a teacher.
CREATE TABLE paper (
    cno int REFERENCES course,
    bno int REFERENCES class,
    tno int REFERENCES teacher,
    xqmess varchar(100),
    ksdate date NOT NULL,
    clx_num smallint,
    clx_string varchar(10),
    ctime int,
    PRIMARY KEY (cno, bno, tno)
);

CREATE TABLE sc (
    snumber varchar(20) NOT NULL,
    sname varchar(20) NOT NULL,
    cno int NOT NULL REFERENCES course,
    bno int NOT NULL REFERENCES class,
    Grade int,
    Grade_ps int,
    Grade_end int,
    Grade_design int,
    PRIMARY KEY (snumber, cno)
);

CREATE FUNCTION proc_find_teachermess(p_id int,
    OUT dno int, OUT xb smallint, OUT zc varchar, OUT degree varchar, OUT dname varchar, OUT tname varchar)
AS $$
    SELECT t.dno, t.xb, t.zc, t.degree, d.dname, t.tname
    FROM teacher t JOIN department d ON d.dno = t.dno
    WHERE t.tno = p_id
$$ LANGUAGE sql;

CREATE FUNCTION proc_find_sendcourse(p_id int,
    OUT cno int, OUT tno int, OUT skxq varchar, OUT sktime int, OUT bno int, OUT tname varchar,
    OUT cname varchar, OUT bname varchar, OUT skxqn varchar, OUT zt int, OUT schno int,
    OUT schname varchar, OUT stunum int, OUT yy int, OUT wy int, OUT ztbk int, OUT stunumbk int,
    OUT yybk int, OUT wybk int, OUT ztqk int, OUT stunumqk int, OUT yyqk int, OUT wyqk int)
AS $$
    SELECT s.cno, s.tno, s.skxq, s.sktime, s.bno, t.tname, c.cname, b.bname, s.skxqn, s.zt,
        b.schno, h.schname, s.stunum, s.yy, s.wy, s.ztbk, s.stunumbk, s.yybk, s.wybk, s.ztqk,
        s.stunumqk, s.yyqk, s.wyqk
    FROM sendcourse s
        JOIN teacher t ON t.tno = s.tno
        JOIN course c ON c.cno = s.cno
        JOIN class b ON b.bno = s.bno
        JOIN school h ON h.schno = b.schno
    WHERE s.id = p_id
$$ LANGUAGE sql;

CREATE FUNCTION proc_GetCoursecheck(p_cno int, p_bno int,
    OUT percent_qm int, OUT percent_ps int, OUT percent_sj int)
AS $$
    SELECT k.percent_qm, k.percent_ps, k.percent_sj
    FROM coursecheck k
    WHERE k.cno = p_cno AND k.bno = p_bno
$$ LANGUAGE sql;

CREATE FUNCTION proc_fdpaper(p_cno int, p_bno int, p_tno int,
    OUT xqmess varchar, OUT cname varchar, OUT zy varchar, OUT nj varchar, OUT bname varchar,
    OUT tname varchar, OUT year1 varchar, OUT month1 varchar, OUT day1 varchar,
    OUT clx_num smallint, OUT clx_string varchar, OUT ctime int)
AS $$
    SELECT p.xqmess, c.cname, b.zy, b.nj, b.bname, t.tname,
        extract(year FROM p.ksdate)::int::varchar, extract(month FROM p.ksdate)::int::varchar,
        extract(day FROM p.ksdate)::int::varchar, p.clx_num, p.clx_string, p.ctime
    FROM paper p
        JOIN course c ON c.cno = p.cno
        JOIN class b ON b.bno = p.bno
        JOIN teacher t ON t.tno = p.tno
    WHERE p.cno = p_cno AND p.bno = p_bno AND p.tno = p_tno
$$ LANGUAGE sql;

-- Students of a course and class by grade band: 90 and over, 80-89, 70-79, 60-69, under 60.
CREATE FUNCTION proc_PjStatistics(p_cno int, p_bno int,
    OUT first int, OUT second int, OUT third int, OUT forth int, OUT fifth int, OUT total int)
AS $$
    SELECT count(*) FILTER (WHERE s.Grade >= 90)::int,
        count(*) FILTER (WHERE s.Grade >= 80 AND s.Grade < 90)::int,
        count(*) FILTER (WHERE s.Grade >= 70 AND s.Grade < 80)::int,
        count(*) FILTER (WHERE s.Grade >= 60 AND s.Grade < 70)::int,
        count(*) FILTER (WHERE s.Grade < 60)::int,
        count(*)::int
    FROM sc s
    WHERE s.cno = p_cno AND s.bno = p_bno
$$ LANGUAGE sql;
