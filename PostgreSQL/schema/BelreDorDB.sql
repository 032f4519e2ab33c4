-- BelreDorDB: die Rollen, die Datenbank, die Benutzerliste und die Rechte, die das PostgreSQL-Plugin
-- erwartet. Dasselbe legen BelreDorBenutzerErstellen und BenuterTabelleAnlegen in src/PostgreSQL.cs an;
-- dazu kommt, was PostgreSQL 15 nicht mehr mitbringt: OIDs (hier eine Spalte "oid", die jede neue
-- Tabelle bekommt) und das Recht CREATE im Schema public.
-- Als Superuser mit psql laden; mehrfach ladbar:  psql -v ON_ERROR_STOP=1 -f BelreDorDB.sql

-- Gruppen und Anmelderollen (die Passwörter sind die, mit denen sich der Code anmeldet)
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'BelreDor_Administratoren') THEN
        CREATE ROLE "BelreDor_Administratoren" CREATEROLE NOLOGIN CONNECTION LIMIT 20;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'BelreDor_DatenSammlerDienst') THEN
        CREATE ROLE "BelreDor_DatenSammlerDienst" NOLOGIN CONNECTION LIMIT -1;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'BelreDor_GraphischeBenutzerSchnittstelle') THEN
        CREATE ROLE "BelreDor_GraphischeBenutzerSchnittstelle" NOLOGIN CONNECTION LIMIT 50;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'ECtrl_Admin') THEN
        CREATE ROLE "ECtrl_Admin" WITH LOGIN PASSWORD 'TheAdminPassword' CONNECTION LIMIT 20;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'ECtrl_DaSaDi') THEN
        CREATE ROLE "ECtrl_DaSaDi" WITH LOGIN PASSWORD 'TheServicePassword' CONNECTION LIMIT 50;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'ECtrl_GUI') THEN
        CREATE ROLE "ECtrl_GUI" WITH LOGIN PASSWORD 'ECtrl_GUI' CONNECTION LIMIT 50;
    END IF;
END
$$;
ALTER GROUP "BelreDor_Administratoren" ADD USER "ECtrl_Admin";
ALTER GROUP "BelreDor_DatenSammlerDienst" ADD USER "ECtrl_DaSaDi";
ALTER GROUP "BelreDor_GraphischeBenutzerSchnittstelle" ADD USER "ECtrl_GUI";

-- Die Nutzerdatenbank (template0, damit UTF8 auch auf einem Server mit anderer Vorgabe geht)
SELECT 'CREATE DATABASE "BelreDorDB" WITH ENCODING=''UTF8'' OWNER "ECtrl_Admin" CONNECTION LIMIT=-1 TABLESPACE=pg_default TEMPLATE=template0'
    WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'BelreDorDB') \gexec
REVOKE ALL ON DATABASE "BelreDorDB" FROM public;
GRANT ALL ON DATABASE "BelreDorDB" TO GROUP "BelreDor_Administratoren" WITH GRANT OPTION;
GRANT CONNECT, CREATE ON DATABASE "BelreDorDB" TO GROUP "BelreDor_DatenSammlerDienst";
GRANT CONNECT ON DATABASE "BelreDorDB" TO GROUP "BelreDor_GraphischeBenutzerSchnittstelle";

\connect "BelreDorDB"
SET client_encoding TO 'UTF8';

-- Tabellen und die Ansicht "View_GesamtZeit" legen die Rollen im Schema public an
-- (bis PostgreSQL 14 durfte das jeder).
GRANT USAGE, CREATE ON SCHEMA public TO "BelreDor_Administratoren", "BelreDor_DatenSammlerDienst",
    "BelreDor_GraphischeBenutzerSchnittstelle";

-- Der Datensammler schreibt in Tabellen, die der Administrator anlegt: dazu braucht er auch die
-- Sequenzen ("Index" und "oid"); die Tabellenrechte vergibt NeueTabelleAnlegen selbst.
ALTER DEFAULT PRIVILEGES FOR ROLE "ECtrl_Admin" IN SCHEMA public
    GRANT USAGE, SELECT ON SEQUENCES TO "BelreDor_DatenSammlerDienst";

-- Jede neue Tabelle bekommt eine fortlaufende Spalte "oid": die Abfragen "... ORDER BY OID DESC LIMIT 1"
-- (ModulBeschreibung, Eigenschaften) finden so wie früher die zuletzt geschriebene Zeile.
CREATE OR REPLACE FUNCTION "OidSpalteErgaenzen"() RETURNS event_trigger LANGUAGE plpgsql AS $$
DECLARE
    l_Befehl record;
BEGIN
    FOR l_Befehl IN SELECT objid FROM pg_event_trigger_ddl_commands()
                    WHERE command_tag = 'CREATE TABLE' AND object_type = 'table' LOOP
        IF NOT EXISTS (SELECT 1 FROM pg_attribute
                       WHERE attrelid = l_Befehl.objid AND attname = 'oid' AND NOT attisdropped) THEN
            EXECUTE format('ALTER TABLE %s ADD COLUMN oid bigserial', l_Befehl.objid::regclass);
        END IF;
    END LOOP;
END
$$;
DROP EVENT TRIGGER IF EXISTS "OidSpalte";
CREATE EVENT TRIGGER "OidSpalte" ON ddl_command_end WHEN TAG IN ('CREATE TABLE')
    EXECUTE FUNCTION "OidSpalteErgaenzen"();

-- Die Benutzerliste, wie sie NeueTabelleAnlegen als ECtrl_Admin anlegt, mit denselben Rechten
SET ROLE "ECtrl_Admin";
CREATE TABLE IF NOT EXISTS "BenutzerListe" ( "UserID" bigint PRIMARY KEY, "BenutzerName" text, "PasswortHash" text,
    "Gesperrt" boolean, "DarfInitialisieren" boolean, "DarfAufzeichnungVerändern" boolean,
    "DarfEinstellungenVerändern" boolean, "ÄnderungsGrund" text, "SperrungsGrund" text );
REVOKE ALL ON TABLE "BenutzerListe" FROM public;
REVOKE ALL ON TABLE "BenutzerListe" FROM GROUP "BelreDor_Administratoren";
REVOKE ALL ON TABLE "BenutzerListe" FROM GROUP "BelreDor_DatenSammlerDienst";
REVOKE ALL ON TABLE "BenutzerListe" FROM GROUP "BelreDor_GraphischeBenutzerSchnittstelle";
GRANT SELECT ON TABLE "BenutzerListe" TO GROUP "BelreDor_Administratoren";
GRANT SELECT, INSERT ON TABLE "BenutzerListe" TO GROUP "BelreDor_DatenSammlerDienst";
GRANT SELECT ON TABLE "BenutzerListe" TO GROUP "BelreDor_GraphischeBenutzerSchnittstelle";

-- Die drei eingebauten Benutzer; PasswortHash ist der MD5-Text (MD5Kryptographie.MD5.HashErzeugen)
INSERT INTO "BenutzerListe" SELECT l_Kennung, l_Name,
        upper(regexp_replace(md5(l_Passwort), '(..)(?!$)', '\1-', 'g')), false, true, true, true, NULL, NULL
    FROM (VALUES (-2, 'ECtrl_Admin', 'TheAdminPassword'), (-1, 'ECtrl_DaSaDi', 'TheServicePassword'),
                 (0, 'ECtrl_GUI', 'ECtrl_GUI')) AS l_Eingebaut (l_Kennung, l_Name, l_Passwort)
    ON CONFLICT ("UserID") DO NOTHING;
RESET ROLE;
