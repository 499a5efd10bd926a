CREATE DATABASE IF NOT EXISTS db_susanrun;
USE db_susanrun;
CREATE TABLE IF NOT EXISTS tb_score (score INT);
