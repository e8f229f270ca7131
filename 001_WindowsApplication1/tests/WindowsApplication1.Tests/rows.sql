-- The tests' rows (GradeReportTests.cs), loaded by stubs/SqlServer/start.sh for the test command.
INSERT INTO school VALUES (3, '理学院');
INSERT INTO department VALUES (4, '物理系');
INSERT INTO teacher VALUES (2, '王芳', 4, 0, '讲师', '硕士'), (5, '赵刚', 4, 1, '教授', '博士');
INSERT INTO course VALUES (7, '大学物理'), (8, '线性代数');
INSERT INTO class VALUES (3, '物理0901', '应用物理', '2009级', 3), (4, '物理0902', '应用物理', '2009级', 3);
INSERT INTO sendcourse VALUES (9, 8, 5, 4, '2011-2', 48, '2011-2012学年第二学期', 2, 31, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
INSERT INTO coursecheck VALUES (7, 3, 60, 30, 10);
INSERT INTO paper VALUES (7, 3, 2, '2011-2012学年第二学期期末考试', '2012-06-25', 2, 'B卷', 100);
-- Course 7, class 3: one grade on each side of every band edge.
INSERT INTO sc VALUES
    ('s01', '甲', 7, 3, 59, 50, 60, 55),
    ('s02', '乙', 7, 3, 60, 61, 59, 60),
    ('s03', '丙', 7, 3, 69, 70, 68, 69),
    ('s04', '丁', 7, 3, 70, 71, 70, 70),
    ('s05', '戊', 7, 3, 79, 80, 78, 79),
    ('s06', '己', 7, 3, 80, 82, 79, 80),
    ('s07', '庚', 7, 3, 89, 90, 88, 89),
    ('s08', '辛', 7, 3, 90, 92, 89, 90),
-- Other classes and courses, which the report must leave out.
    ('s09', '壬', 7, 4, 95, 95, 95, 95),
    ('s01', '甲', 8, 3, 30, 30, 30, 30);
