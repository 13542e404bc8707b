create table landmarks (id serial primary key, options varchar(10), locationname varchar(100) not null, radius int, description varchar(250),
    address varchar(250), city varchar(50), state varchar(50), country varchar(50), latitude varchar(20), longitude varchar(20), createdby varchar(20));
create table employee_landmarks (empautoid int not null, landmark_id int not null references landmarks (id));
create table usergroup_rights (usergroup_id int, menu_id int, addprv int, viewprv int, modifyprv int, deleteprv int, primary key (usergroup_id, menu_id));
insert into usergroup_rights values (1, 286, 1, 1, 1, 1);
