-- STAND-IN office database: the Jet office.mdb as SQLite (see stubs/OleDb.cs). The README's start
-- makes office.mdb from it with: sqlite3 office.mdb < stubs/office.sql
CREATE TABLE Admin (login TEXT, company_name TEXT, president TEXT, address1 TEXT, address2 TEXT,
    aid TEXT, apass TEXT, regdate TEXT);
INSERT INTO Admin VALUES ('1', '한빛상사', '김대표', '서울시 중구 ', '세종대로 110', 'admin', 'admin1234', '2026-01-02');
CREATE TABLE Users (num INTEGER PRIMARY KEY, uname TEXT, upass TEXT);
INSERT INTO Users VALUES (3, '이영업', 'sales');
INSERT INTO Users VALUES (7, 'stock keeper', 'stock');
