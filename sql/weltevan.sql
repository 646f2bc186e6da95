-- Bases de datos de WelteVan: usuarios (Program.bdWeltevan) y tablas importadas (BdFincas).
CREATE DATABASE IF NOT EXISTS weltevan_fincas CHARACTER SET utf8mb4;
CREATE TABLE IF NOT EXISTS weltevan_fincas.users (
  id INT AUTO_INCREMENT PRIMARY KEY,
  username VARCHAR(100) NOT NULL UNIQUE,
  pass VARCHAR(255) NOT NULL,
  user_group_id INT NOT NULL,
  admin_estate_id VARCHAR(50)
);
CREATE DATABASE IF NOT EXISTS weltevan_importados CHARACTER SET utf8mb4;
