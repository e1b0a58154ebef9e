-- Base de datos del juego: esquema y datos iniciales. SqliteDatabase.initializeDB("main") la construye en main.bytes.
PRAGMA user_version=124;
create table teams (id integer primary key, name text, short_name text, siglas text, icon text, flag text, level integer, tactic text, ia integer, shirt_type integer, col_base text, col_overlay text, col_dorsal text);
create table players (id integer primary key, id_team integer, name text, rol text, dorsal integer, speed integer, shoot integer, technique integer, defense integer, strength integer, botas_color integer default 0, guants_color integer default 0);
create table players_stats (id integer, id_saved_game integer, id_team integer, lineup integer default 0, goals integer default 0, assists integer default 0, yellow_cards integer default 0, red_cards integer default 0, sanction integer default 0, injured integer default 0, stamina integer default 99, average_plus integer default 0, powerup integer default 0, primary key (id, id_saved_game));
create table competitions (id integer primary key, name text, icon text, open integer, angle_u integer, angle_v integer, difficulty integer, league_groups integer, number_classified_teams integer, parent_competition integer, away_home_cup integer);
create table competition_teams (id_competition integer, id_team integer);
create table saved_games (id integer primary key, id_competition integer, user_team integer, data integer, dificulty integer, match_time integer, control integer, season integer, name text);
create table saved_games_competitions (id_saved_game integer, id_competition integer, fase integer, round integer);
create table matches (id integer primary key autoincrement, id_saved_game integer, id_competition integer, data integer, round integer, eliminatoria integer default 0, group_number integer default 0, id_team_1 integer, id_team_2 integer, goals_1 integer default 0, goals_2 integer default 0, penalty_winner integer default 0, played integer default 0);
create table league_groups (id_saved_game integer, id_competition integer, id_team integer, group_number integer, points integer default 0, goals_favour integer default 0, goals_against integer default 0, played_games integer default 0, won_games integer default 0, draw_games integer default 0, losed_games integer default 0);
create table store_products (id integer primary key, type integer, id_player integer, price_dolars text, price_gb integer, icon text);

insert into teams (id, name, short_name, siglas, level, tactic, shirt_type, col_base, col_overlay, col_dorsal) values
(1,'Puerto Azul','P. Azul','PAZ',88,'433',0,'1030c0','ffffff','ffffff'),
(2,'Sierra Alta','S. Alta','SAL',86,'343',1,'c01010','101010','ffffff'),
(3,'Valle Verde','V. Verde','VVE',83,'442',2,'10a030','ffffff','101010'),
(4,'Bahia Dorada','B. Dorada','BAD',80,'352',0,'e0c020','1030c0','101010'),
(5,'Monte Gris','M. Gris','MGR',77,'433',1,'808080','101010','ffffff'),
(6,'Llanura Roja','Ll. Roja','LLR',74,'442',2,'e03020','e0e0e0','ffffff'),
(7,'Cerro Negro','C. Negro','CNE',71,'343',0,'101010','e0e0e0','ffffff'),
(8,'Lago Plata','L. Plata','LPL',68,'352',1,'c0c0d0','2050a0','101010'),
(9,'Isla Brava','I. Brava','IBR',87,'343',2,'ff8000','101010','101010'),
(10,'Campo Sol','C. Sol','CSO',84,'433',0,'ffe000','10a030','101010'),
(11,'Nevada Alta','N. Alta','NAL',81,'442',1,'ffffff','2040c0','2040c0'),
(12,'Arena Fina','A. Fina','AFI',78,'352',2,'d0b080','603010','101010'),
(13,'Bosque Alto','B. Alto','BAL',75,'433',0,'206020','ffe000','ffffff'),
(14,'Ciudad Luz','C. Luz','CLU',72,'343',1,'60c0ff','ffffff','101010'),
(15,'Faro Viejo','F. Viejo','FVI',69,'442',2,'800020','e0c020','ffffff'),
(16,'Pampa Norte','P. Norte','PNO',66,'352',0,'a0e0a0','101010','101010'),
(294,'Estrellas Unidas','Estrellas','EST',75,'433',1,'4020a0','e0c020','ffffff');
update teams set icon=lower(replace(name,' ','_')), flag=lower(replace(name,' ','_')), ia=level;

-- Trece por equipo: portero (1 y 13), defensas (2-5), medios (6-9) y delanteros (10-12), con nombres inventados.
insert into players (id, id_team, name, rol, dorsal, speed, shoot, technique, defense, strength)
with recursive n(d) as (select 1 union all select d+1 from n where d<13),
j as (select t.id as t, n.d as d, t.level + ((t.id*13+n.d*7)%11) - 5 as v,
	case when n.d in (1,13) then 'G' when n.d<=5 then 'D' when n.d<=9 then 'M' else 'F' end as rol from teams t, n)
select t*100+d, t,
	rtrim(substr('Alan  Bruno Carlo Dario Elias Fabio Gael  Hugo  Ivan  Joel  Kevin Lucas Mateo Nico  Omar  Pablo Raul  Saul  Teo   Uriel ', ((t*7+d*3)%20)*6+1, 6)) || ' ' ||
	rtrim(substr('Arce    Bravo   Campos  Duarte  Esteve  Ferro   Galvez  Herrera Iriarte Jara    Lago    Montes  Navas   Olmo    Prieto  Quiroga Rios    Solis   Tello   Vidal   ', ((t*3+d*11)%20)*8+1, 8)),
	rol, d, min(99, v + (rol='F')*4 - (rol='G')*10), min(99, v + (rol='F')*8 - (rol in ('D','G'))*10), min(99, v + (rol='M')*5),
	min(99, v + (rol in ('D','G'))*8 - (rol='F')*10), min(99, v + (rol='D')*3)
from j;

-- Estrellas sin equipo, a la venta en el mercado por balones de oro (store_products tipo 5, sin precio en dolares).
insert into players (id, id_team, name, rol, dorsal, speed, shoot, technique, defense, strength) values
(9001,0,'Rafael Montoya','G',1,80,60,82,95,88),
(9002,0,'Tomas Aguirre','D',4,88,70,85,96,92),
(9003,0,'Diego Salvatierra','M',8,90,88,97,80,85),
(9004,0,'Andres Villalba','F',9,96,97,92,60,88);
insert into store_products (id, type, id_player, price_dolars, price_gb, icon) values
(1,5,9001,'0',800,'star_9001'), (2,5,9002,'0',1200,'star_9002'), (3,5,9003,'0',1800,'star_9003'), (4,5,9004,'0',2500,'star_9004');

-- Liga (con su copa internacional), copa de grupos y eliminatorias, copa a ida y vuelta, y una liga cerrada.
insert into competitions values
(1,'liga_americana','liga_americana',1,30,10,2,1,8,19,0),
(2,'liga_del_sur','liga_del_sur',0,45,-20,3,1,0,0,0),
(3,'copa_ida_vuelta','copa_ida_vuelta',1,60,20,3,0,0,0,1),
(19,'copa_continental','copa_continental',1,90,30,4,4,8,0,0);
insert into competition_teams select 1, id from teams where id<=8;
insert into competition_teams select 2, id from teams where id between 9 and 16;
insert into competition_teams select 3, id from teams where id between 9 and 16;
insert into competition_teams select 19, id from teams where id<=16;
