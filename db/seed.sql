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

-- Regions, countries and states the forms list
insert into NS_TblRegion (Id, RegionName) values (1, 'Europe'), (2, 'North America'), (3, 'Latin America') on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblregion', 'id'), (select max(Id) from NS_TblRegion));
insert into NS_TblCountry (Id, CountryName, RegionId) values (1, 'Spain', 1), (2, 'United Kingdom', 1), (3, 'United States', 2),
    (4, 'Mexico', 3), (5, 'Colombia', null) on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblcountry', 'id'), (select max(Id) from NS_TblCountry));
insert into NS_TblStates (Id, CountryId, Name) values (1, 1, 'Madrid'), (2, 1, 'Catalonia'), (3, 2, 'England'), (4, 2, 'Scotland'),
    (5, 3, 'California'), (6, 3, 'Texas'), (7, 4, 'Jalisco'), (8, 4, 'Nuevo León'), (9, 5, 'Antioquia'), (10, 5, 'Cundinamarca')
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblstates', 'id'), (select max(Id) from NS_TblStates));
-- The maturity levels
insert into NS_TblMaturityLevel (Id, Code, TranslatorTI) values
    (1, 'A', 'maturity_level_1_text'),
    (2, 'B', 'maturity_level_2_text'),
    (3, 'C', 'maturity_level_3_text')
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblmaturitylevel', 'id'), (select max(Id) from NS_TblMaturityLevel));
-- The modules (one per assessment type, the measure-my-platform clients), the www
-- tenant's plan offering them all, and each module allowed to that plan
insert into NS_TblSOMSightPlan (Id, TenantId, PlanName, DisplayOrder, IsDefault) values (1, '00000000-0000-0000-0000-000000000001', 'Basic', 1, true)
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblsomsightplan', 'id'), (select max(Id) from NS_TblSOMSightPlan));
-- One device range of www and the default plan's monthly and yearly prices in it
insert into NS_TblDevicesByRange (Id, TenantId, MinDevices, MaxDevices) values (1, '00000000-0000-0000-0000-000000000001', 1, 100) on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tbldevicesbyrange', 'id'), (select max(Id) from NS_TblDevicesByRange));
insert into NS_TblRangePriceByPlan (SOMSightPlanId, RangeId, PaymentTimeCycle, Value) values (1, 1, 1, 10), (1, 1, 12, 100)
on conflict (SOMSightPlanId, RangeId, PaymentTimeCycle) do nothing;
insert into NS_tblModule (Id, TraslatorAdministrator_NameTextIdent, TraslatorAdministrator_DescriptionTextIdent, Controller, Action, IsAssessment, IsMeasureMyPlatform, AssessmentTypeId) values
    (1, 'BeaconOfPerformance', 'module_beacon_description', 'AssessmentBoard', 'Index', true, false, 1),
    (2, 'CrystalOfInnovation', 'module_crystal_description', 'AssessmentBoard', 'Index', true, false, 2),
    (3, 'EyeOfTeam', 'module_eye_description', 'AssessmentBoard', 'Index', true, false, 3),
    (4, 'module_measure_my_platform', 'module_measure_my_platform_description', 'MyPlatform', 'Index', false, true, null)
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblmodule', 'id'), (select max(Id) from NS_tblModule));
insert into NS_tblSubModule (Id, ModuleId, TraslatorAdministrator_NameTextIdent) values (1, 4, 'submodule_samlive'), (2, 4, 'submodule_sam360')
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblsubmodule', 'id'), (select max(Id) from NS_tblSubModule));
insert into NS_tblModuleDefaultSubModule (Id, ModuleId, TenantId, DefaultSubModuleId) values (1, 4, '00000000-0000-0000-0000-000000000001', 2)
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblmoduledefaultsubmodule', 'id'), (select max(Id) from NS_tblModuleDefaultSubModule));
insert into NS_tblModuleConstraint (ModuleId, ZoneId, TenantId, Value, IsAllowed)
select m.Id, 4, '00000000-0000-0000-0000-000000000001', '1', true from NS_tblModule m
where m.Id <= 4 and not exists (select 1 from NS_tblModuleConstraint c where c.ModuleId = m.Id);
insert into NS_TblSOMSightOfferedModule (Id, TenantId, ReferedModuleId, AssessmentModeId, TraslatorAdministrator_NameTextIdent) values
    (1, null, 1, 0, 'offered_beacon_basic'), (2, null, 1, 1, 'offered_beacon_advanced'), (3, null, 2, 0, 'offered_crystal_basic'),
    (4, null, 2, 1, 'offered_crystal_advanced'), (5, null, 3, 0, 'offered_eye_basic'), (6, null, 3, 1, 'offered_eye_advanced'), (7, null, 4, 2, 'module_measure_my_platform')
on conflict (Id) do nothing;
select setval(pg_get_serial_sequence('ns_tblsomsightofferedmodule', 'id'), (select max(Id) from NS_TblSOMSightOfferedModule));
insert into NS_TblSOMSightPlanModularity (TenantId, SOMSightPlanId, SOMSightOferedModuleId, Value)
select '00000000-0000-0000-0000-000000000001', 1, m.Id, '1' from NS_TblSOMSightOfferedModule m
where m.Id <= 7 and not exists (select 1 from NS_TblSOMSightPlanModularity);
