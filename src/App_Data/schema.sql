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




-- agents, alumni, SMS login, reports and look-ups




-- searching students and employees




