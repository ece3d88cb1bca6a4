CREATE TABLE Transections (Id INTEGER PRIMARY KEY, uname TEXT, totalProducts TEXT, date DATETIME NOT NULL);
CREATE TABLE SignUps (Id INTEGER PRIMARY KEY, fname TEXT, lname TEXT, password TEXT, uname TEXT, age INT NOT NULL,
  secretQuiz TEXT, secretAns TEXT, photo TEXT, email TEXT, type TEXT);
CREATE TABLE products (code TEXT PRIMARY KEY, name TEXT, author TEXT, price INT NOT NULL, photo TEXT, category TEXT);
CREATE TABLE carts (Id INTEGER PRIMARY KEY, userId INT NOT NULL, uName TEXT, bCode TEXT, bName TEXT, bAuthor TEXT,
  bPrice INT NOT NULL, bPhoto TEXT, bCategory TEXT);
