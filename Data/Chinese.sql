-- The lesson database (Data\Chinese.mdb on Windows), loaded into MariaDB by stubs/start-db.sh.
SET NAMES utf8mb4;
DROP DATABASE IF EXISTS Chinese;
CREATE DATABASE Chinese CHARACTER SET utf8mb4;
USE Chinese;

CREATE TABLE Lessons (
	LessonID INT NOT NULL PRIMARY KEY,
	Lesson VARCHAR(100) NOT NULL
);

CREATE TABLE Characters (
	LessonID INT NOT NULL,
	`Order` INT NOT NULL,
	CharacterT VARCHAR(50) NOT NULL,
	CharacterS VARCHAR(50) NOT NULL,
	PinYin VARCHAR(100) NOT NULL,
	English VARCHAR(200) NOT NULL,
	SoundLocation VARCHAR(200) NOT NULL
);

INSERT INTO Lessons (LessonID, Lesson) VALUES
	(4, 'Teacher''s words'),
	(1, 'Greetings'),
	(3, 'Family'),
	(2, 'Numbers');

INSERT INTO Characters (LessonID, `Order`, CharacterT, CharacterS, PinYin, English, SoundLocation) VALUES
	(1, 2, '再見', '再见', 'zài jiàn', 'goodbye', '1_2_zaijian.mp3'),
	(1, 1, '你好', '你好', 'nǐ hǎo', 'hello', '1_1_nihao.mp3'),
	(2, 3, '三', '三', 'sān', 'three', '2_3_san.mp3'),
	(2, 1, '一', '一', 'yī', 'one', '2_1_yi.mp3'),
	(2, 2, '二', '二', 'èr', 'two', '2_2_er.mp3'),
	(4, 2, '謝謝', '谢谢', 'xiè xie', 'thank you', '4_2_xiexie.mp3'),
	(4, 1, '老師', '老师', 'lǎo shī', 'teacher', '4_1_laoshi.mp3');
