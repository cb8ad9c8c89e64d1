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
