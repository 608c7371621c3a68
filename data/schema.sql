-- The statistics database (data/data.mdb in the site). Types follow the code's casts: INT reads
-- as Int32, YESNO as Boolean, DATETIME as DateTime, DOUBLE as Double.
CREATE TABLE [domain] (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, path TEXT, password TEXT,
  email TEXT, active YESNO DEFAULT 1, last_processed DATETIME, last_logged_in DATETIME);
CREATE TABLE log (id INTEGER PRIMARY KEY AUTOINCREMENT, domain_id INT, [date] DATETIME,
  file_size DOUBLE DEFAULT 0, time_taken DOUBLE DEFAULT 0, data_in DOUBLE DEFAULT 0,
  data_out DOUBLE DEFAULT 0, entry_count INT DEFAULT 0, page_count INT DEFAULT 0,
  nonpage_count INT DEFAULT 0, session_count INT DEFAULT 0, se_count INT DEFAULT 0,
  error_count INT DEFAULT 0, max_pages INT DEFAULT 0, processed YESNO DEFAULT 0,
  is_valid YESNO DEFAULT 1, start_time DATETIME, end_time DATETIME);
CREATE TABLE entry (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, [c-ip] TEXT,
  [cs-uri-stem] TEXT, [cs-uri-query] TEXT, [sc-bytes] INT, [time-taken] INT, [cs-host] TEXT,
  [cs(Referer)] TEXT, [cs-bytes] INT, [sc-status] INT, is_page YESNO, is_error YESNO,
  country TEXT, os_id INT, browser_id INT, se_id INT);
CREATE TABLE [address] (id INTEGER PRIMARY KEY AUTOINCREMENT, domain_id INT, ip_address TEXT,
  country TEXT, [year] INT, hits INT, data_in DOUBLE, data_out DOUBLE);
CREATE TABLE range (start_ip DOUBLE, end_ip DOUBLE, country TEXT);
CREATE TABLE app_log (id INTEGER PRIMARY KEY AUTOINCREMENT, start_time DATETIME, domain_count INT,
  log_count INT, end_time DATETIME);
CREATE TABLE error (code INT PRIMARY KEY, description TEXT);
CREATE TABLE top_page (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, page TEXT, hits INT,
  time_taken DOUBLE, [size] DOUBLE, error_count INT);
CREATE TABLE top_nonpage (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, page TEXT, hits INT,
  time_taken DOUBLE, [size] DOUBLE, error_count INT);
CREATE TABLE top_error (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, page TEXT,
  error_code INT, hits INT);
CREATE TABLE top_referer (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, referer TEXT, hits INT);
CREATE TABLE top_sengine (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, se_id INT, hits INT,
  sessions INT);
CREATE TABLE top_country (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, country TEXT,
  hits INT, sessions INT);
CREATE TABLE top_os (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, os_id INT, hits INT,
  sessions INT);
CREATE TABLE top_browser (id INTEGER PRIMARY KEY AUTOINCREMENT, log_id INT, browser_id INT,
  hits INT, sessions INT);
INSERT INTO error (code, description) VALUES
  (400, 'Bad Request'), (401, 'Unauthorized'), (402, 'Payment Required'), (403, 'Forbidden'),
  (404, 'Not Found'), (405, 'Method Not Allowed'), (406, 'Not Acceptable'),
  (407, 'Proxy Authentication Required'), (408, 'Request Timeout'), (409, 'Conflict'),
  (410, 'Gone'), (411, 'Length Required'), (412, 'Precondition Failed'),
  (413, 'Request Entity Too Large'), (414, 'Request-URI Too Long'),
  (415, 'Unsupported Media Type'), (416, 'Requested Range Not Satisfiable'),
  (417, 'Expectation Failed'), (500, 'Internal Server Error'), (501, 'Not Implemented'),
  (502, 'Bad Gateway'), (503, 'Service Unavailable'), (504, 'Gateway Timeout'),
  (505, 'HTTP Version Not Supported');
