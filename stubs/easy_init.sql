-- STAND-IN template database easy_init (README.md), loaded into both stand-in MariaDB servers by
-- stubs/mariadb.sh. DB_Create_ASP and DB_Create_AWS copy every table's definition from it and seed
-- Admin, Cash, Check_db, Item, Part, Products_punit and com_code.
DROP DATABASE IF EXISTS easy_init;
CREATE DATABASE easy_init DEFAULT CHARACTER SET utf8mb4;
USE easy_init;
CREATE TABLE Admin (login VARCHAR(1), company_name VARCHAR(100), president VARCHAR(50), address1 VARCHAR(100),
    address2 VARCHAR(100), aid VARCHAR(50), apass VARCHAR(50), regdate DATETIME);
INSERT INTO Admin VALUES ('1', '새 사업장', '대표자', '주소를 ', '입력하세요', 'admin', 'admin', NULL);
CREATE TABLE Users (num INT PRIMARY KEY, uname VARCHAR(50), upass VARCHAR(50));
INSERT INTO Users VALUES (1, 'template', 'template');
CREATE TABLE Cash (idx INT PRIMARY KEY, cname VARCHAR(50), amount DECIMAL(12,2));
INSERT INTO Cash VALUES (1, '현금', 0), (2, '카드', 0);
CREATE TABLE Check_db (idx INT PRIMARY KEY, version VARCHAR(20), checked DATETIME);
INSERT INTO Check_db VALUES (1, '2015.1', '2015-01-01 00:00:00');
CREATE TABLE Item (idx INT PRIMARY KEY, name VARCHAR(50), memo VARCHAR(100), used TINYINT(1));
INSERT INTO Item VALUES (1, '기본품목', NULL, 1), (2, '소모품', '낱개', 0);
CREATE TABLE Part (idx INT PRIMARY KEY, name VARCHAR(50));
INSERT INTO Part VALUES (1, '본사'), (2, '영업부');
CREATE TABLE Products_punit (idx INT PRIMARY KEY, unit VARCHAR(20), rate DOUBLE);
INSERT INTO Products_punit VALUES (1, 'EA', 1), (2, 'BOX', 10);
CREATE TABLE com_code (idx INT PRIMARY KEY, code VARCHAR(20), name VARCHAR(50));
INSERT INTO com_code VALUES (1, 'A01', '매출'), (2, 'B01', '매입');
