-- Stands in for SQL Server's reading of T-SQL: tsql_rewrite(s) rewrites the few T-SQL forms the
-- application sends that MariaDB reads differently, and leaves every other text unchanged:
--   1. string concatenation with + where an operand is a quoted literal:
--        '%' + @strAssunto + '%'          ->  CONCAT('%', @strAssunto, '%')
--   2. CONVERT(CHAR, x, 103) (also CHAR(n), VARCHAR(n)):
--        CONVERT(CHAR,Data,103)           ->  DATE_FORMAT(Data, '%d/%m/%Y')
--   3. alias=column in a select list:
--        SELECT Remetente=IDParte FROM    ->  SELECT IDParte AS Remetente FROM
--   4. a backslash inside a quoted literal, which T-SQL reads as itself and MariaDB as an escape
--      (in a LIKE pattern, as an escape twice over):
--        'C:\Pasta'                       ->  'C:\\Pasta'
--        LIKE '%C:\Pasta%'                ->  LIKE '%C:\\\\Pasta%'
-- Apart from 4, text inside string literals is never rewritten. The SQL Server stand-in
-- (stubs/SqlServer) runs SQL batches and sp_executesql statements through it; procedures that
-- execute T-SQL text can too.
-- Patterns use POSIX classes rather than backslash escapes, so they read the same in any sql_mode
-- (the only backslashes are the \1 group references of the replacements; 4 uses CHAR(92)).
DELIMITER $$

CREATE OR REPLACE FUNCTION tsql_rewrite(s LONGTEXT) RETURNS LONGTEXT
    DETERMINISTIC NO SQL
BEGIN
    DECLARE sp VARCHAR(20) DEFAULT '[[:space:]]*';
    -- a string literal ('' inside it is two adjacent literals); skipping one outside a match
    DECLARE lit VARCHAR(100) DEFAULT 'N?''[^'']*''(?:''[^'']*'')*';
    DECLARE skiplit VARCHAR(100) DEFAULT '''[^'']*''(*SKIP)(*F)';
    -- a balanced parenthesised group (recursive)
    DECLARE paren VARCHAR(100) DEFAULT '([(](?:[^''()]|''[^'']*''|(?-1))*[)])';
    DECLARE kw VARCHAR(200) DEFAULT '(?!(?:AND|OR|NOT|LIKE|IN|IS|NULL|SELECT|FROM|WHERE|ON|AS|BY|CASE|WHEN|THEN|ELSE|END)(?![[:alnum:]_]))';
    DECLARE op, chain, pat, part, prev, done LONGTEXT;
    DECLARE pos, guard INT DEFAULT 0;

    IF s IS NULL THEN
        RETURN s;
    END IF;

    -- 2. CONVERT(CHAR[(n)] | VARCHAR(n), x, 103)
    SET pat = CONCAT('(?i)', skiplit, '|CONVERT', sp, '[(]', sp, '(?:N?VAR)?CHAR(?:', sp, '[(]', sp, '[0-9]+', sp, '[)])?',
                     sp, ',', sp, '((?:[^''(),]|''[^'']*''|', paren, ')+?)', sp, ',', sp, '103', sp, '[)]');
    IF s REGEXP pat THEN
        SET s = REGEXP_REPLACE(s, pat, 'DATE_FORMAT(\\1, ''%d/%m/%Y'')');
    END IF;

    -- 1. a + b + ... with at least one quoted literal among the operands
    SET op = CONCAT('(?:', lit, '|@@?[[:alnum:]_]+|', kw, '[[:alpha:]_][[:alnum:]_.]*', sp, paren,
                    '|', kw, '[[:alpha:]_][[:alnum:]_.]*|', paren, ')');
    SET chain = CONCAT('(?i)(?<![[:alnum:]_@.#$])(?:(?:', op, sp, '[+]', sp, ')+', lit, '|', lit, '(?:', sp, '[+]', sp, op, ')+)',
                       '(?:', sp, '[+]', sp, op, ')*|', skiplit);
    SET pos = REGEXP_INSTR(s, chain);
    WHILE pos > 0 AND guard < 1000 DO
        SET part = REGEXP_SUBSTR(s, chain);
        SET s = CONCAT(LEFT(s, pos - 1), 'CONCAT(',
                       REGEXP_REPLACE(part, CONCAT(skiplit, '|', paren, '(*SKIP)(*F)|', sp, '[+]', sp), ', '),
                       ')', SUBSTRING(s, pos + CHAR_LENGTH(part)));
        SET pos = REGEXP_INSTR(s, chain), guard = guard + 1;
    END WHILE;

    -- 3. SELECT alias=column / , alias=column, up to the select list's FROM
    SET pat = CONCAT('(?i)', skiplit, '|((?<![[:alnum:]_@#$])SELECT[[:space:]]+(?:(?:TOP[[:space:]]+[0-9]+|DISTINCT)[[:space:]]+)*',
                     '(?:(?:(?!FROM(?![[:alnum:]_]))(?:[^''();]|''[^'']*''|', paren, '))*?,', sp, ')?)',
                     '([[:alpha:]_][[:alnum:]_]*)', sp, '=', sp, '([[:alpha:]_][[:alnum:]_.]*)',
                     '(?=', sp, '(?:,|FROM(?![[:alnum:]_])|[)]|;|$))');
    SET guard = 0;
    WHILE guard < 100 AND s REGEXP pat DO
        SET prev = s;
        SET s = REGEXP_REPLACE(s, pat, '\\1\\4 AS \\3');
        SET guard = IF(s = prev, 100, guard + 1);
    END WHILE;

    -- 4. each backslash inside a quoted literal doubled, literal by literal from the left; a LIKE
    -- pattern's twice over, as MariaDB's LIKE reads a backslash as an escape again
    IF LOCATE(CHAR(92), s) > 0 THEN
        SET pat = CONCAT('(?i)(?:(?<![[:alnum:]_@#$])LIKE', sp, ')?', lit);
        SET done = '', pos = REGEXP_INSTR(s, pat);
        WHILE pos > 0 DO
            SET part = REGEXP_SUBSTR(s, pat);
            SET done = CONCAT(done, LEFT(s, pos - 1),
                              REPLACE(part, CHAR(92), REPEAT(CHAR(92), IF(part REGEXP '^(?i)LIKE', 4, 2))));
            SET s = SUBSTRING(s, pos + CHAR_LENGTH(part)), pos = REGEXP_INSTR(s, pat);
        END WHILE;
        SET s = CONCAT(done, s);
    END IF;

    RETURN s;
END$$

DELIMITER ;
