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
create table if not exists tblAgents (agentid serial primary key, agentcode varchar(20) not null unique, agentname varchar(100) not null,
    agentaddress varchar(200), contactno1 varchar(20), contactno2 varchar(20));
-- mtype: which list of the alumni history form the entry belongs to
create table if not exists tblAlumniMasters (datavalue serial primary key, datatext varchar(100) not null, mtype char(1) not null);
-- the SMS gateway's login: one row
create table if not exists tblSMSLogin (rowid smallint primary key, userid varchar(50), password varchar(50), senderid varchar(20));
-- transfer certificates: the date the student applied for one and the date it was issued
alter table tblStudents add column if not exists tcapplieddate date, add column if not exists tcissueddate date;
create table if not exists tblSubjects (subjectid serial primary key, subjectname varchar(100) not null);
-- a faculty member's syllabus coverage of a subject in a section, up to a date
create table if not exists tblSyllabusCoverage (coverageid serial primary key, branchid int not null, semesterid int not null, section int not null,
    subjectid int not null, employeeid int not null, uptodate date not null, nopaspertt int, cnopasondate int, nopengaged int,
    noutobecovered int, noucovered int, facultyremarks varchar(200), hodremarks varchar(200));
create table if not exists tblVenues (serialno serial primary key, venuename varchar(100) not null);
create table if not exists tblOrganizations (serialno serial primary key, organization varchar(100) not null);
create table if not exists tblComitteDesignations (designationid serial primary key, designation varchar(100) not null);
create table if not exists tblResourceSpecializations (serialno serial primary key, specialization varchar(100) not null);
-- library; departmentids: the branches (departments) a title is for, "1,2" form
create table if not exists tblPublisherPlaces (placeid serial primary key, placename varchar(100) not null);
create table if not exists tblLibrarySubjects (subjectid serial primary key, subjectname varchar(100) not null, callno varchar(20));
create table if not exists tblBookTitles (titleid serial primary key, title varchar(200) not null, subjectid int not null, departmentids varchar(100));
create table if not exists tblBookAuthors (authorid serial primary key, authorname varchar(100) not null);
create table if not exists tblBookPublishers (publisherid serial primary key, publishername varchar(100) not null);
-- hostel stores
create table if not exists tblHostelItems (itemid serial primary key, categoryid int not null, itemname varchar(100) not null,
    itemrate numeric(10,2) not null default 0, itemunits varchar(20), opbalance numeric(10,2) not null default 0);
create table if not exists tblHostelReceipts (receiptid serial primary key, itemid int not null, quantity numeric(10,2) not null, receivedon date);
create table if not exists tblHostelIssues (issueid serial primary key, itemid int not null, quantity numeric(10,2) not null, issuedon date);
