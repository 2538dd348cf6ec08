-- Sample data: valves_refs as sqlite-net maps LowGWPRow.
DROP TABLE IF EXISTS valves_refs;
CREATE TABLE valves_refs (Path varchar PRIMARY KEY NOT NULL, ValveId varchar, OldRefId varchar, NewRefId varchar,
  Valve varchar, OldRef varchar, NewRef varchar, Tuning float, Low varchar(1), Medium varchar(1), High varchar(1),
  CapLow float, CapMedium float, CapHigh float, RecColor varchar(1), RecText varchar, Deleted integer, Updated bigint,
  OldRefrigerantClass varchar, NewRefrigerantClass varchar, Id varchar, Name varchar, SortOrder integer);
INSERT INTO valves_refs (Path, ValveId, OldRefId, NewRefId, Valve, OldRef, NewRef, Tuning, Low, Medium, High, CapLow, CapMedium, CapHigh, RecColor, RecText) VALUES
  ('v1/r404a/r448a', 'v1', 'r404a', 'r448a', 'Valve B', 'R404A', 'R448A', 1.5, 'Y', 'Y', 'N', 1.23456, 1.1, 0.9, 'G', 'Recommended'),
  ('v1/r404a/r449a', 'v1', 'r404a', 'r449a', 'Valve B', 'R404A', 'R449A', 1.5, 'Y', 'N', 'N', 1.05, 0.95, 0.8, 'Y', 'Check capacity'),
  ('v1/r134a/r513a', 'v1', 'r134a', 'r513a', 'Valve B', 'R134a', 'R513A', 0, 'Y', 'Y', 'Y', 1, 1, 1, 'G', 'Recommended'),
  ('v2/r404a/r448a', 'v2', 'r404a', 'r448a', 'Valve A', 'R404A', 'R448A', 2, 'N', 'Y', 'Y', 0.85, 0.9, 0.95, 'R', 'Not recommended');
