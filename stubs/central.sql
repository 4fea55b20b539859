-- STAND-IN central server data (README.md), loaded by stubs/mariadb.sh on port 3306 after
-- easy_init.sql: the members and their monthly subscriptions (easypanme) and the accounts the code names.
DROP DATABASE IF EXISTS easypanme;
DROP DATABASE IF EXISTS hanbit_asp;
CREATE DATABASE easypanme DEFAULT CHARACTER SET utf8mb4;
USE easypanme;
CREATE TABLE g5_member (mb_id VARCHAR(20) PRIMARY KEY);
INSERT INTO g5_member VALUES ('hanbit'), ('daehan');
CREATE TABLE tbl_pay_month (idx INT PRIMARY KEY, company VARCHAR(100), db_name VARCHAR(64), sdate DATETIME,
    edate DATETIME, cloud VARCHAR(10), parents_id VARCHAR(20), instance_name VARCHAR(20));
INSERT INTO tbl_pay_month VALUES
    (1, '한빛상사 본점', 'hanbit_asp', '2020-01-01', '2099-12-31', 'asp', 'hanbit', ''),
    (2, '한빛상사 물류', 'hanbit_aws', '2020-01-01', NOW() - INTERVAL 3 DAY, 'aws', 'hanbit', 'aws-1'),
    (3, '한빛상사 지난달', 'hanbit_old', '2020-01-01', NOW() - INTERVAL 5 DAY, 'asp', 'hanbit', ''),
    (4, '한빛상사 다음달', 'hanbit_next', NOW() + INTERVAL 1 DAY, '2099-12-31', 'asp', 'hanbit', ''),
    (5, '대한유통', 'daehan_kt', '2020-01-01', '2099-12-31', 'kt', 'daehan', 'kt-1');
CREATE TABLE cloud_db_instance (cloud VARCHAR(10), instance_name VARCHAR(20), ip VARCHAR(40), port INT, watch VARCHAR(1));
INSERT INTO cloud_db_instance VALUES ('aws', 'aws-1', '127.0.0.1', 11000, 'Y'), ('kt', 'kt-1', '127.0.0.1', 11000, 'Y');

CREATE OR REPLACE USER 'app_user'@'%' IDENTIFIED BY '<db-password-1>';
GRANT ALL ON *.* TO 'app_user'@'%';
CREATE OR REPLACE USER 'schema_user'@'%' IDENTIFIED BY '<db-password-3>';
GRANT SELECT ON easy_init.* TO 'schema_user'@'%';
CREATE OR REPLACE USER 'DB_USER_PLACEHOLDER'@'%' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
GRANT ALL ON *.* TO 'DB_USER_PLACEHOLDER'@'%';
