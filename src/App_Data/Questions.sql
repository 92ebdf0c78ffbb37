-- The columns stand in the order of the query grid's cells (SELECT *).
CREATE TABLE Question (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Description TEXT,
    Soluction TEXT,
    Device TEXT,
    DeviceBand TEXT,
    DeviceType TEXT,
    QuestionType TEXT,
    SoftWareName TEXT,
    CommitVersion TEXT,
    ResoverVersion TEXT,
    Hospital TEXT,
    Resover TEXT,
    Date DATETIME,
    Comment TEXT
);
