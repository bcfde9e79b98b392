-- The tables the adapters read and write, as ISOToolDB.dbo.<table> in the database isotooldb.
CREATE SCHEMA dbo;

CREATE TABLE dbo.BulkMaterial ("ID_BulkMaterial" numeric PRIMARY KEY, "Name" varchar(100));
CREATE TABLE dbo.Classification ("ID_Classification" numeric PRIMARY KEY, "Name" varchar(100));
CREATE SEQUENCE dbo.Colors_ID_Color_seq;
CREATE TABLE dbo.Colors ("ID_Color" numeric PRIMARY KEY DEFAULT nextval('dbo.Colors_ID_Color_seq'),
    "ColorCode" varchar(20), "Description" varchar(100));
CREATE TABLE dbo.Estimates ("ID_Estimate" numeric PRIMARY KEY);
CREATE TABLE dbo.Projects ("ID_Project" numeric PRIMARY KEY, "Name" varchar(100));
