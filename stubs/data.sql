-- Stand-in data of the larger program, which this screen reads but cannot make: the live session
-- block that its sign-in would create for ADMIN, and the companies and prefixes that other screens keep.
INSERT INTO ZZLIVE (LIVE_BLOCK, LOGON_ID, LOGON_LANG) VALUES ('LIVE-ADMIN', 'ADMIN', 'en');

INSERT INTO ZNCOMPTM (COMP_CODE, COMP_NAME01) VALUES
 ('C01', 'Head office'),
 ('C02', 'North branch'),
 ('C03', 'South branch');

INSERT INTO ZUPREFXM (PREFIX_CODE, PREFIX_NAME01) VALUES
 ('SO', 'Sales orders'),
 ('PO', 'Purchase orders'),
 ('WO', 'Work orders');
