-- Metadata of the document-type screen UID02101A and the rights of user ADMIN.
INSERT INTO ZZCAPTION (UID_CODE, LABEL_ID, CAPTION) VALUES
 ('UID02101A', 'UID02101A', 'Document types'),
 ('UID02101A', 'lbl_UID02101A', 'Document types'),
 ('UID02101A', 'lbl_ODTP_CODE', 'Type code'),
 ('UID02101A', 'lbl_ODTP_CLASS_CODE', 'Class'),
 ('UID02101A', 'lbl_ODTP_NAME01', 'Name'),
 ('UID02101A', 'lbl_COMP_CODE', 'Company'),
 ('UID02101A', 'lbl_PREFIX_CODE', 'Prefix'),
 ('UID02101A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
 ('UID02101A', 'lbl_USECURITY_CODE1', 'Security code 1'),
 ('UID02101A', 'lbl_USECURITY_CODE2', 'Security code 2'),
 ('UID02101A', 'lbl_USECURITY_CODE3', 'Security code 3'),
 ('UID02101A', 'lbl_USECURITY_CODE4', 'Security code 4'),
 ('UID02101A', 'lbl_USECURITY_CODE5', 'Security code 5'),
 ('UID02101A', 'lbl_USECURITY_CODE6', 'Security code 6'),
 ('UID02101A', 'lbl_USECURITY_RIGHT', 'Security right'),
 ('UID02101A', 'lbl_USTAGE_CODE', 'Stage'),
 ('UID02101A', 'lbl_UZADD_DATE', 'Added on'),
 ('UID02101A', 'lbl_UZADD_USER', 'Added by'),
 ('UID02101A', 'lbl_UZCHG_DATE', 'Changed on'),
 ('UID02101A', 'lbl_UZCHG_USER', 'Changed by'),
 ('UID02101A', 'lbl_XUID_CODE', 'Screen'),
 ('UID02101A', 'lbl_UXDIR_CODE', 'Folder'),
 ('UID02101A', 'DataMiss', 'is required'),
 ('UID02101A', 'DataNotFd', 'not found'),
 ('UID02101A', 'DataExist', 'already exists'),
 ('UID02101A', 'DataEOF', 'this is the last record'),
 ('UID02101A', 'DataBOF', 'this is the first record'),
 ('UID02101A', 'DataBlank', 'there are no records'),
 ('UID02101A', 'DataFail', 'could not be processed'),
 ('UID02101A', 'NotAccessRight', 'no right to open this screen'),
 ('UID02101A', 'NotAddnewRight', 'no right to add'),
 ('UID02101A', 'NotUpdateRight', 'no right to edit'),
 ('UID02101A', 'NotDeleteRight', 'no right to delete'),
 ('UID02101A', 'btn_FIRST', 'First'),
 ('UID02101A', 'btn_PREV', 'Previous'),
 ('UID02101A', 'btn_NEXT', 'Next'),
 ('UID02101A', 'btn_LAST', 'Last'),
 ('UID02101A', 'btn_ADD', 'Add'),
 ('UID02101A', 'btn_EDIT', 'Edit'),
 ('UID02101A', 'btn_DELETE', 'Delete'),
 ('UID02101A', 'btn_SAVE', 'Save'),
 ('UID02101A', 'btn_CANCEL', 'Cancel'),
 ('UID02101A', 'btn_LOOKUP', 'Find');

INSERT INTO ZZOPTION (OPT_CODE, OPT_VALUE, CAPTION, ORDINAL) VALUES
 ('OPT_ODTP_CLASS', 'SO', 'Sales order', 1),
 ('OPT_ODTP_CLASS', 'PO', 'Purchase order', 2),
 ('OPT_ODTP_CLASS', 'WO', 'Work order', 3),
 ('OPT_ODTP_CLASS', 'IV', 'Inventory', 4);

INSERT INTO ZZSETTING (SETTING_CODE, LOGON_ID, SETTING_VALUE) VALUES
 ('ZZOrderByAsc', '', 'YES'),
 ('ZZLOOKUP_ANY_COLUMN', '', 'YES');

INSERT INTO ZZBTNS (BTNS_CODE, BTN_CODE, BTN_CLASS_CODE, LABEL_ID, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS, NEED_RECORD, ORDINAL) VALUES
 ('BASIC', 'FIRST', 'BASIC', 'btn_FIRST', 'RETRIEVE:FIRST', 'VIEW', 'VIEW', 'N', 1),
 ('BASIC', 'PREV', 'BASIC', 'btn_PREV', 'RETRIEVE:PREV', 'VIEW', 'VIEW', 'N', 2),
 ('BASIC', 'NEXT', 'BASIC', 'btn_NEXT', 'RETRIEVE:NEXT', 'VIEW', 'VIEW', 'N', 3),
 ('BASIC', 'LAST', 'BASIC', 'btn_LAST', 'RETRIEVE:LAST', 'VIEW', 'VIEW', 'N', 4),
 ('BASIC', 'ADD', 'BASIC', 'btn_ADD', 'DEFAULT', 'ADDNEW', 'VIEW', 'N', 5),
 ('BASIC', 'EDIT', 'BASIC', 'btn_EDIT', 'RETRIEVE:UPDATE', 'UPDATE', 'VIEW', 'Y', 6),
 ('BASIC', 'DELETE', 'BASIC', 'btn_DELETE', 'DELETE', 'VIEW', 'VIEW', 'Y', 7),
 ('BASIC', 'SAVE_ADDNEW', 'BASIC', 'btn_SAVE', 'ADDNEW', 'VIEW', 'ADDNEW', 'N', 8),
 ('BASIC', 'SAVE_UPDATE', 'BASIC', 'btn_SAVE', 'UPDATE', 'VIEW', 'UPDATE', 'N', 9),
 ('BASIC', 'CANCEL', 'BASIC', 'btn_CANCEL', 'RETRIEVE:CANCEL', 'VIEW', 'ADDNEW,UPDATE', 'N', 10);

INSERT INTO ZZUSQL (USQL_CODE, TABLE_NAME, COLUMN_NAME, ORDINAL) VALUES
 ('QID02101A', 'ZUODTPTM', 'ODTP_CODE', 1),
 ('QID02101A', 'ZUODTPTM', 'ODTP_CLASS_CODE', 2),
 ('QID02101A', 'ZUODTPTM', 'ODTP_NAME01', 3),
 ('QID02101A', 'ZUODTPTM', 'COMP_CODE', 4),
 ('QID02101A', 'ZUODTPTM', 'PREFIX_CODE', 5),
 ('QDD02101A', 'ZUODTPTM', 'ODTP_CODE', 1),
 ('QDD02101A', 'ZUODTPTM', 'ODTP_NAME01', 2),
 ('COMP_CODE', 'ZNCOMPTM', 'COMP_CODE', 1),
 ('COMP_CODE', 'ZNCOMPTM', 'COMP_NAME01', 2),
 ('BXD20022A', 'ZUPREFXM', 'PREFIX_CODE', 1),
 ('BXD20022A', 'ZUPREFXM', 'PREFIX_NAME01', 2);

INSERT INTO ZZDOCSAUTH (UID_CODE, LOGON_ID, RIGHT_CODE) VALUES
 ('UID02101A', 'ADMIN', 'ACCESS'),
 ('UID02101A', 'ADMIN', 'ADDNEW'),
 ('UID02101A', 'ADMIN', 'UPDATE'),
 ('UID02101A', 'ADMIN', 'DELETE'),
 ('UID02101A', 'ADMIN', 'SECURITY_CODE');
