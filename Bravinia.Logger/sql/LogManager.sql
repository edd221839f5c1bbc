-- Log database of the logger's database plugin (LogManager.config: DatabasePluginDatabaseName):
-- the log table and the procedures DatabasePlugin and LogManager.getLogEntries call.
-- Run once, e.g. sqlcmd -S SERVER -U sa -i LogManager.sql
CREATE DATABASE DefaultLogManager
GO
USE DefaultLogManager
GO
CREATE TABLE Log (
    log_id int IDENTITY(1,1) NOT NULL,
    st_severity_id tinyint NOT NULL,
    log_date_time bigint NOT NULL,
    log_module_name varchar(255) NULL,
    log_method_name varchar(255) NULL,
    log_file_name varchar(255) NULL,
    log_line_number int NULL,
    log_message text NULL,
    CONSTRAINT PK_Log PRIMARY KEY (log_id)
)
GO
CREATE PROCEDURE spLog_CREATE
    @st_severity_id tinyint,
    @log_date_time bigint,
    @log_module_name varchar(255),
    @log_method_name varchar(255),
    @log_file_name varchar(255),
    @log_line_number int,
    @log_message text
AS
INSERT INTO Log (st_severity_id, log_date_time, log_module_name, log_method_name, log_file_name, log_line_number, log_message)
VALUES (@st_severity_id, @log_date_time, @log_module_name, @log_method_name, @log_file_name, @log_line_number, @log_message)
GO
-- Keeps the newest messages that fit in @limit MB and deletes the older ones.
CREATE PROCEDURE spLog_CLEAN
    @limit int
AS
DELETE FROM Log WHERE log_id IN (
    SELECT log_id FROM (
        SELECT log_id, SUM(CAST(DATALENGTH(log_message) AS bigint)) OVER (ORDER BY log_id DESC) AS kept_bytes FROM Log
    ) AS k WHERE k.kept_bytes > CAST(@limit AS bigint) * 1048576)
GO
-- A NULL filter selects all; @st_severity_ids is a comma list of severity ids.
CREATE PROCEDURE spLog_READ
    @st_severity_ids varchar(255) = NULL,
    @log_from_date_time bigint = NULL,
    @log_to_date_time bigint = NULL,
    @log_module_name varchar(255) = NULL,
    @log_method_name varchar(255) = NULL,
    @log_file_name varchar(255) = NULL,
    @log_message text = NULL
AS
SELECT st_severity_id, log_date_time, log_module_name, log_method_name, log_file_name, log_line_number, log_message
FROM Log
WHERE (@st_severity_ids IS NULL OR CONCAT(',', @st_severity_ids, ',') LIKE CONCAT('%,', st_severity_id, ',%'))
    AND (@log_from_date_time IS NULL OR log_date_time >= @log_from_date_time)
    AND (@log_to_date_time IS NULL OR log_date_time <= @log_to_date_time)
    AND (@log_module_name IS NULL OR log_module_name = @log_module_name)
    AND (@log_method_name IS NULL OR log_method_name = @log_method_name)
    AND (@log_file_name IS NULL OR log_file_name = @log_file_name)
    AND (@log_message IS NULL OR log_message LIKE @log_message)
ORDER BY log_date_time
GO
