-- The stand-in server's database (sys06.db), made from this script when it is missing.
create table messys04h (user_no text primary key, user_name text, remark text, dp_no text, role_no text, wa_no text, mail_add text, user_pwd text);
create table messys05h (role_no text primary key, role_nm text, remark text);
create table messys06h (modul_no text, modul_nm text, prog_no text, prog_nm text, obj_no text, caption text, obj_ty text, primary key (prog_no, obj_no));
create table messys06d1 (role_no text, prog_no text, obj_no text, is_browse text, is_add text, is_edit text, is_del text, is_print text, is_sure text, is_field text, is_right text, primary key (role_no, prog_no, obj_no));
create table messys06d5 (role_no text, prog_no text, col_no text, caption text, is_browse text, is_edit text, primary key (role_no, prog_no, col_no));
create table messys06d6 (role_no text, prog_no text, col_no text, caption text, is_browse text, is_edit text, primary key (role_no, prog_no, col_no));
create table mespb02h (wa_no text primary key, wa_na text);
create table mesbo02h (pt_no text primary key, pt_name text);

insert into messys05h values ('ARREN', '系统管理员', '系统管理员群组');
insert into messys04h values ('ADMIN', '系统管理员', '系统管理员', null, 'ARREN', null, null, 'ADMIN');

insert into messys06h values
('SYS', '系统管理', 'SYS04', '用户资料', 'SYS04', '用户资料', 'mu'),
('SYS', '系统管理', 'SYS04', '用户资料', 'btnAdd', '新增用户', 'bt'),
('SYS', '系统管理', 'SYS06', '权限设定', 'SYS06', '权限设定', 'mu'),
('SYS', '系统管理', 'SYS06', '权限设定', 'btnOK', '确认', 'bt'),
('MES', '生产管理', 'PB02', '厂区资料', 'PB02', '厂区资料', 'mu'),
('MES', '生产管理', 'PB02', '厂区资料', 'btnEdit', '修改厂区', 'bt'),
('MES', '生产管理', 'BO02', '工序资料', 'BO02', '工序资料', 'mu');

insert into mespb02h values ('A1', '一厂'), ('A2', '二厂'), ('B1', '仓库');
insert into mesbo02h values ('P10', '裁剪'), ('P20', '缝制'), ('P30', '包装');
