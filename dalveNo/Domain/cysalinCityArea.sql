CREATE TABLE [dbo].[cysalinCityArea]
(
    cysalinCityID nvarchar(10) NOT NULL,
    cysalinCityAreaNo nvarchar(10) NOT NULL,
    cysalinCityAreaName nvarchar(50) NULL,
    CreateDate datetime NULL,
    StopFlag nvarchar(1) NULL,
    StopDate datetime NULL,
    CONSTRAINT PK_cysalinCityArea PRIMARY KEY (cysalinCityID, cysalinCityAreaNo)
)
