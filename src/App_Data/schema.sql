-- The tables of the CAP back end (PostgreSQL). Loaded by ./site.sh start; safe to load again.

-- courses, branches, semesters, students and staff
create table if not exists tblCourses (courseid serial primary key, coursename varchar(50) not null);
create table if not exists tblBranches (branchid serial primary key, courseid int not null, branch varchar(20) not null, branchname varchar(100) not null);
-- batch: the year of joining of the students now in that semester (NULL when none)
create table if not exists tblSemesters (semesterid serial primary key, courseid int not null, semestername varchar(50) not null, batch int);
-- status 'R': on the rolls
create table if not exists tblStudents (studentid serial primary key, rollno varchar(20) not null unique, studentname varchar(100) not null,
    courseid int not null, branchid int, semesterid int, section int, batch int, status char(1) not null default 'R');
create table if not exists tblEmployees (employeeid serial primary key, employeecode varchar(20) not null unique, employeename varchar(100) not null,
    designation varchar(50), departmentname varchar(100), status char(1) not null default 'W');

-- courses, branches, certificates, students and staff: the tables of their page methods
-- the courses and branches given to a user who is not an administrator
create table if not exists tblUserCourses (userid int not null, courseid int not null, primary key (userid, courseid));
create table if not exists tblUserBranches (userid int not null, branchid int not null, primary key (userid, branchid));
create table if not exists tblBranchSections (courseid int not null, branchid int not null, batch int not null, noofsections int not null,
    primary key (courseid, branchid, batch));
create table if not exists tblRegulations (courseid int not null, regulation varchar(20) not null, primary key (courseid, regulation));
-- cid: the callers hold it in a byte
create table if not exists tblCertificates (cid smallserial primary key, cname varchar(100) not null);
create table if not exists tblCoursesWithCertificates (courseid int not null, certificateid smallint not null, primary key (courseid, certificateid));
create table if not exists tblStudentCertificates (studentid int not null, cid smallint not null, originalzerox char(1), dos timestamp,
    hallticketno varchar(20), filefullname varchar(200), primary key (studentid, cid));
create table if not exists tblchecklist (serialno serial primary key, studentid int not null, cid smallint not null, transtype char(1), dot timestamp);
create table if not exists tblEmployeeCertificates (employeeid int not null, cid smallint not null, originalzerox char(1), dos timestamp,
    filefullname varchar(200), primary key (employeeid, cid));




-- agents, alumni, SMS login, reports and look-ups




-- searching students and employees




