-- What a first run needs; applied after schema.sql on every run of db/setup.sh, so rows that exist are kept.
-- Sign-in (at http://www.localhost:8080/):
--   admin@somsight.local   / Admin123!    (Administrator of the www tenant)
--   company@somsight.local / Company123!  (Company user of the www tenant)

-- The www tenant
insert into NS_TblTenant (Id, Name, Description, TenantSubdomain, Status, TenantContactName, TenantContactEmail1, ShowUpgradeOption)
values ('00000000-0000-0000-0000-000000000001', 'SOMSight', 'The SOMSight site', 'www', true, 'SOMSight', 'admin@somsight.local', true)
on conflict (Id) do nothing;

-- The roles of RolesDef
insert into NS_TblRole (Id, Name) values
    ('00000000-0000-0000-0001-000000000001', 'Administrator'),
    ('00000000-0000-0000-0001-000000000002', 'Consultant'),
    ('00000000-0000-0000-0001-000000000003', 'Consultant Advanced'),
    ('00000000-0000-0000-0001-000000000004', 'Tenant Administrator'),
    ('00000000-0000-0000-0001-000000000005', 'Company')
on conflict (Id) do nothing;

-- One Administrator and one Company user of www; UserName is the Id as a string
insert into NS_TblUser (Id, UserName, Email, EmailConfirmed, PasswordHash, TenantId, RoleId, CompanyName, ContactName, ContactLastName) values
    ('00000000-0000-0000-0002-000000000001', '00000000-0000-0000-0002-000000000001', 'admin@somsight.local', true,
     'AIPOKlgM51fIkHAeMdjEcFV5dWO2MZ87+z06oECydo2Hp9o9y5bboWeLRGcvW1czmw==',
     '00000000-0000-0000-0000-000000000001', '00000000-0000-0000-0001-000000000001', 'SOMSight', 'Site', 'Administrator'),
    ('00000000-0000-0000-0002-000000000002', '00000000-0000-0000-0002-000000000002', 'company@somsight.local', true,
     'AAXP3FdARMwynlrcg1VNHJfUqxWQfN+LPD1bTm0xS8xLi65w1rpbguVXtlEr9T9JwA==',
     '00000000-0000-0000-0000-000000000001', '00000000-0000-0000-0001-000000000005', 'Demo Company', 'Demo', 'Company')
on conflict (Id) do nothing;

-- The assessment types of AssessmentTypeId
insert into NS_TblAssessmentType (Id, TranslatorAdministratorTI, IsFree) values
    (1, 'BeaconOfPerformance', true),
    (2, 'CrystalOfInnovation', true),
    (3, 'EyeOfTeam', true)
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblassessmenttype', 'id'), (select max(Id) from NS_TblAssessmentType));

-- The module zones of ModuleZoneEnum
insert into NS_tblModuleZone (Id, Name) values
    (1, 'ByUser'),
    (2, 'ByCampaign'),
    (3, 'ByCountry'),
    (4, 'BySOMSightPlan')
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblmodulezone', 'id'), (select max(Id) from NS_tblModuleZone));

-- Reports: the maturity levels, as "Assessment catalogue" seeds them
insert into NS_TblMaturityLevel (Id, Code, TranslatorTI) values
    (1, 'A', 'maturity_level_1_text'),
    (2, 'B', 'maturity_level_2_text'),
    (3, 'C', 'maturity_level_3_text')
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblmaturitylevel', 'id'), (select max(Id) from NS_TblMaturityLevel));
