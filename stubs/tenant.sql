-- STAND-IN cloud tenant server data (README.md), loaded by stubs/mariadb.sh on port 11000 after
-- easy_init.sql: the accounts the code names, a login for each tenant database without its grant (so
-- DB_Create_AWS leaves mysql.user, a view in MariaDB 10.11, alone and writes the grant) and the KT customer's
-- database, which exists already.
CREATE OR REPLACE USER 'app_user'@'%' IDENTIFIED BY '<db-password-2>';
GRANT ALL ON *.* TO 'app_user'@'%';
CREATE OR REPLACE USER 'hanbit_aws'@'%' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
CREATE OR REPLACE USER 'daehan_kt'@'%' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';

DROP DATABASE IF EXISTS hanbit_aws;
DROP DATABASE IF EXISTS daehan_kt;
CREATE DATABASE daehan_kt DEFAULT CHARACTER SET utf8mb4;
CREATE TABLE daehan_kt.Admin LIKE easy_init.Admin;
INSERT INTO daehan_kt.Admin VALUES ('1', '대한유통', '박대한', '부산시 ', '중앙대로 1', 'kadmin', 'kpass', '2024-03-01');
CREATE TABLE daehan_kt.Users LIKE easy_init.Users;
INSERT INTO daehan_kt.Users VALUES (4, 'kim', 'kim4'), (9, 'lee', 'lee9');
