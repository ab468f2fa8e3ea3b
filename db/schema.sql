-- The tables that the Banner Master page reads and writes.
CREATE TABLE IF NOT EXISTS WebsitePageMaster (
    WebsitePageMasterId serial PRIMARY KEY,
    Page varchar(100) NOT NULL
);

-- A page has categories when rows here name it.
CREATE TABLE IF NOT EXISTS CategoryMaster (
    ProductId serial PRIMARY KEY,
    Category varchar(100) NOT NULL,
    WebsitePageMasterId int NOT NULL
);

-- ProductId is null for a banner on a page without categories.
CREATE TABLE IF NOT EXISTS BannerMaster (
    BannerID serial PRIMARY KEY,
    WebsitePageMasterId int NOT NULL,
    ProductId int,
    BannerImage1 varchar(255) NOT NULL,
    IsActive boolean NOT NULL DEFAULT true,
    DisplayOrder int NOT NULL
);
