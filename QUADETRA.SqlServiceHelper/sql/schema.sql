-- Tables of the local MySQL database that the SQL services of this part read and write directly.
-- Columns as the services and the EF entity maps (038) name them.
CREATE TABLE IF NOT EXISTS c_order_debts (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  order_id INT NULL,
  staff_id INT NULL,
  mobile VARCHAR(20) NULL,
  name VARCHAR(30) NULL,
  price DECIMAL(10,2) NULL,
  active TINYINT(1) NOT NULL DEFAULT 1,
  created DATETIME NULL,
  updated DATETIME NULL,
  member_id INT NULL
) DEFAULT CHARSET=utf8;
-- Printing (LorveZo.Tool.PrintHelper.PrintSqlHelper, PrintTemplate, DataServiceHelper.InsertPrintTask).
-- The flags that the code reads as bool are TINYINT(1); the ones it compares with "1" are TINYINT.
CREATE TABLE IF NOT EXISTS print_template (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(50) NULL,
  alias VARCHAR(50) NULL,
  template TEXT NULL,
  is_package TINYINT(1) NULL,
  is_remark TINYINT(1) NULL,
  is_subtotal TINYINT(1) NULL,
  is_add TINYINT NULL,
  is_del TINYINT NULL,
  Is_ShowPrivilegeName TINYINT NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_reception_print_setting (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  unique_identifier VARCHAR(100) NULL,
  paper_width VARCHAR(10) NULL,
  name VARCHAR(100) NULL,
  created INT NULL,
  updated INT NULL,
  device_sid VARCHAR(100) NULL,
  brand VARCHAR(50) NULL,
  times INT NOT NULL DEFAULT 1
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_reception_print_range (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  c_reception_print_setting_id INT NULL,
  alias VARCHAR(50) NULL,
  name VARCHAR(50) NULL,
  created INT NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_printer (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ip VARCHAR(50) NULL,
  times INT NOT NULL DEFAULT 1,
  active INT NOT NULL DEFAULT 1,
  mark VARCHAR(100) NULL,
  server_id INT NOT NULL DEFAULT 0,
  type VARCHAR(20) NULL,
  name VARCHAR(100) NULL,
  brand VARCHAR(50) NULL,
  paper_width VARCHAR(10) NULL,
  paper_height VARCHAR(10) NULL,
  is_print_code TINYINT(1) NOT NULL DEFAULT 0,
  is_print_label TINYINT(1) NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_printer_setting (
  printer_id INT NOT NULL PRIMARY KEY,
  print_cut_type VARCHAR(50) NULL,
  print_goods_type VARCHAR(20) NULL,
  print_range VARCHAR(255) NULL,
  print_area VARCHAR(255) NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_printer_cates (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  printer_id INT NULL,
  cate_id INT NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_printer_goods (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  printer_id INT NULL,
  goods_id INT NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_printer_task (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  is_done TINYINT NULL,
  ip VARCHAR(100) NULL,
  content TEXT NULL,
  created INT NULL,
  print_time INT NULL,
  is_succ TINYINT NULL,
  failure_msg VARCHAR(255) NULL,
  print_type INT NULL,
  order_id INT NULL,
  print_repeat INT NULL,
  print_repeat_times INT NULL,
  times INT NULL,
  name VARCHAR(100) NULL,
  device_sid VARCHAR(100) NULL,
  payment_id INT NULL
) DEFAULT CHARSET=utf8;
-- Activities, vouchers and push tasks (ActivityService, VoucherService, TaskService).
CREATE TABLE IF NOT EXISTS c_activity (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(100) NULL,
  start_time DATETIME NULL,
  end_time DATETIME NULL,
  active_type VARCHAR(50) NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS c_vouchers (
  id INT NOT NULL PRIMARY KEY,
  user_id INT NULL,
  name VARCHAR(100) NULL,
  start_time TIMESTAMP NULL,
  end_time TIMESTAMP NULL,
  consume_times INT NULL,
  coupon_rule_type VARCHAR(50) NULL,
  coupon_discount_value DECIMAL(10,2) NULL,
  coupon_cash_type VARCHAR(50) NULL,
  coupon_cash_value DECIMAL(10,2) NULL,
  count INT NULL,
  url VARCHAR(255) NULL
) DEFAULT CHARSET=utf8;
CREATE TABLE IF NOT EXISTS request_tasks (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  task_id VARCHAR(100) NULL,
  is_done INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8;
