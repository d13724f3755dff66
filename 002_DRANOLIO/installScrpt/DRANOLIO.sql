USE [#DB#]
GO

/****** Object:  Table [dbo].[USERS]    Script Date: 11/15/2013 18:38:47 ******/
SET ANSI_NULLS ON
GO

SET QUOTED_IDENTIFIER ON
GO

CREATE TABLE [dbo].[USERS](
	[userID] [int] IDENTITY(1,1) NOT NULL,
	[userName] [nvarchar](50) NOT NULL,
	[userLogin] [nvarchar](50) NOT NULL,
	[userPassword] [nvarchar](50) NOT NULL,
	[userAccessLevel] [int] NOT NULL,
	[userEmail] [nvarchar](50) NULL,
	[userInfo] [nvarchar](500) NULL,
	[userGuid] [uniqueidentifier] NULL,
	[isDeleted] [bit] NOT NULL,
	[createdBy] [nvarchar](50) NULL,
	[createdOn] [datetime] NULL,
	[modifiedBy] [nvarchar](50) NULL,
	[modifiedOn] [datetime] NULL,
 CONSTRAINT [PK_USERS] PRIMARY KEY CLUSTERED 
(
	[userID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]

ALTER TABLE [dbo].[USERS] ADD  CONSTRAINT [DF_USERS_userGuid]  DEFAULT (newid()) FOR [userGuid]
GO

ALTER TABLE [dbo].[USERS] ADD  CONSTRAINT [DF_USERS_isDeleted]  DEFAULT ((0)) FOR [isDeleted]
GO

ALTER TABLE [dbo].[USERS] ADD  CONSTRAINT [DF_USERS_createdOn]  DEFAULT (getdate()) FOR [createdOn]
GO


