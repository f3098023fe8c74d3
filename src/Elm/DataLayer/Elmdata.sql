-- Schema and first rows of the program's database (data\Elmdata.db under the data folder).
-- The data layer runs this script when the database file is absent.
-- Table names are upper case and ids are AUTOINCREMENT: the data layer takes the next id of
-- each table from SQLITE_SEQUENCE by its upper-case name. Text the code reads with GetString is
-- NOT NULL.

CREATE TABLE VERSION_INFO (
    db_version        TEXT NOT NULL,
    db_patch_version  TEXT NOT NULL,
    unique_install_id TEXT NOT NULL,
    password          TEXT NOT NULL
);

CREATE TABLE CATEGORIES (
    catId INTEGER PRIMARY KEY AUTOINCREMENT,
    name  TEXT NOT NULL UNIQUE
);

CREATE TABLE SUBCATEGORIES (
    subId INTEGER PRIMARY KEY AUTOINCREMENT,
    name  TEXT NOT NULL
);

CREATE TABLE SUBSTOCATS (
    id    INTEGER PRIMARY KEY AUTOINCREMENT,
    catId INTEGER NOT NULL,
    subId INTEGER NOT NULL
);

CREATE TABLE IMAGEDATA (
    imageId   INTEGER PRIMARY KEY AUTOINCREMENT,
    image     BLOB NOT NULL,
    thumbnail BLOB NOT NULL
);

CREATE TABLE ITEMS (
    itemId  INTEGER PRIMARY KEY AUTOINCREMENT,
    name    TEXT NOT NULL,
    imageId INTEGER NOT NULL
);

CREATE TABLE ITEMSTOSUBS (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    subId  INTEGER NOT NULL,
    itemId INTEGER NOT NULL
);

CREATE TABLE PACKAGES (
    Id   INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT NOT NULL
);

CREATE TABLE ALBUMS (
    albumId   INTEGER PRIMARY KEY AUTOINCREMENT,
    name      TEXT NOT NULL,
    AlbumInfo BLOB
);

CREATE TABLE PAGEDATA (
    pageDataId    INTEGER PRIMARY KEY AUTOINCREMENT,
    PAGEDATA      BLOB,
    PAGETHUMBNAIL BLOB
);

CREATE TABLE ALBUMPAGES (
    Id         INTEGER PRIMARY KEY AUTOINCREMENT,
    name       TEXT NOT NULL,
    PageNum    INTEGER NOT NULL,
    AlbumId    INTEGER NOT NULL,
    PageDataId INTEGER NOT NULL
);

CREATE INDEX ITEMSTOSUBS_SUB ON ITEMSTOSUBS (subId);
CREATE INDEX ALBUMPAGES_ALBUM ON ALBUMPAGES (AlbumId);
CREATE INDEX ITEMS_NAME ON ITEMS (name);

-- One version row; every installation gets its own id. The password is set by the update
-- server.
INSERT INTO VERSION_INFO (db_version, db_patch_version, unique_install_id, password)
    VALUES ('1.0', '0', lower(hex(randomblob(16))), '');

-- The catalogues the create panel and the menus name, each with a subcategory to show.
INSERT INTO CATEGORIES (catId, name) VALUES (1, 'My Photos');
INSERT INTO CATEGORIES (catId, name) VALUES (2, 'Video');
INSERT INTO CATEGORIES (catId, name) VALUES (3, 'Audio');
INSERT INTO CATEGORIES (catId, name) VALUES (4, 'Scraps');
INSERT INTO CATEGORIES (catId, name) VALUES (5, 'Backgrounds');
INSERT INTO CATEGORIES (catId, name) VALUES (6, 'Borders');
INSERT INTO CATEGORIES (catId, name) VALUES (7, 'Die Cuts');
INSERT INTO CATEGORIES (catId, name) VALUES (8, 'Arrows');

INSERT INTO SUBCATEGORIES (subId, name) VALUES (1, 'Photos');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (2, 'Videos');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (3, 'Audio Clips');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (4, 'General');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (5, 'General');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (6, 'General');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (7, 'General');
INSERT INTO SUBCATEGORIES (subId, name) VALUES (8, 'General');

INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (1, 1, 1);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (2, 2, 2);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (3, 3, 3);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (4, 4, 4);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (5, 5, 5);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (6, 6, 6);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (7, 7, 7);
INSERT INTO SUBSTOCATS (id, catId, subId) VALUES (8, 8, 8);
